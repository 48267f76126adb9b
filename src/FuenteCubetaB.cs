/*
 * Drives a colored basin. It starts filling when an object of its own color arrives, either
 * through its trigger collider or through doReceivefromAguas. It empties when that object leaves,
 * is destroyed or is deactivated. Tags color1 to color6 become numbers that are compared with
 * colorCubeta; a match on the "Objeto" layer leads to doProcessEnter, which writes origin and
 * color into the shared AguasControlB, spawns water and fountain from prefabs chosen by color, and
 * after espera seconds shows the configured spheres and cascades. An object of another color
 * instead shows planoNoEntra tinted with its color. Origin 5 also tracks a second object through
 * numOrigen5 and a periodic overlap check.
 */
using UnityEngine;

public class FuenteCubetaB : MonoBehaviour {
    /// <summary>
    /// When set, every Debug.Log trace runs and proceso receives a short label of the current step.
    /// </summary>
    public bool activateDebug;
    public string nombreObjeto;
    public string proceso;
    /// <summary>
    /// Chooses where doInstanciarAgua places the water: 1 to 4 are one side each, 5 is a separate
    /// spot. It is written into the shared hayOrigen, so doExit can tell whether this basin still
    /// owns the current fill. Origin 5 also turns on the two-object tracking.
    /// </summary>
    public int origen;
    /// <summary>
    /// This basin's color number. An object is accepted only when the number decoded from its tag
    /// equals it, and doExit publishes the matching "colorN" tag.
    /// </summary>
    public int colorCubeta;
    /// <summary>
    /// Color number last decoded from a tag; starts at 0. A tag outside color1 to color6 leaves the
    /// previous value in place, so the comparison then uses an earlier object's color.
    /// </summary>
    private int colorCubeta1;
    public GameObject Cascada1, Cascada2, Cascada3, Cascada4;
    public GameObject esfera1, esfera2, esfera3, esfera4, esferaCascada1, esferaCascada2,esferaCascada3, esferaCascada4;
    /// <summary>
    /// Delay in seconds between doProcessEnter and doActivarEsfera.
    /// </summary>
    public float espera;
    /// <summary>
    /// Agua1 holds the spawned water and Agua2 the fountain. They are destroyed only through these
    /// references, so a new spawn replaces the reference to the old object.
    /// </summary>
    private GameObject Agua1;
    private GameObject Agua2;
    public GameObject Aguas;
    public GameObject prefabAgua1, prefabAgua2, prefabAgua3, prefabAgua4, prefabAgua5, prefabAgua6, prefabFuente1, prefabFuente2, prefabFuente3, prefabFuente4, prefabFuente5, prefabFuente6;
    /// <summary>
    /// 2 lowers the fountain spawn height. 3 spawns no fountain at all, so no sound starts and the
    /// shared fountain count is left alone.
    /// </summary>
    public int tipoFuente;
    private GameObject prefabAgua, prefabFuente;
    /// <summary>
    /// Shown and tinted with the intruder's color while an object of another color is inside; never
    /// used for origin 5.
    /// </summary>
    public GameObject planoNoEntra;
    public bool ontrigger;
    /// <summary>
    /// Select which of the four sphere, cascade-sphere and cascade sets this basin shows and hides;
    /// each set whose flag is on must be assigned.
    /// </summary>
    public bool esf1, esf2, esf3, esf4;
    public bool esf1Activada, esf2Activada, esf3Activada, esf4Activada;
    /// <summary>
    /// Set by a matching enter and cleared by a matching exit; doActivarEsfera opens the cascades
    /// only if it still holds when the delay ends.
    /// </summary>
    public bool activar = true;
    /// <summary>
    /// When false, no water or fountain is spawned or destroyed, but shared state and spheres are
    /// still updated.
    /// </summary>
    public bool activarFuente = true;
    /// <summary>
    /// Copy of tagcolor made in doProcessEnter, stamped onto spheres and cascade spheres when they
    /// are shown.
    /// </summary>
    public string tagName;
    /// <summary>
    /// Number passed to each CascadaTest: taken from tagcolor, then overwritten from colorCubeta1
    /// when activarFuente is set.
    /// </summary>
    private int color;
    public Material materialColor1, materialColor2, materialColor3, materialColor4, materialColor5, materialColor6;


    private AguasControlB agscr;

    /// <summary>
    /// True while an accepted object is tracked. Update watches for a lost object only while it is
    /// set, and doActivarEsfera does nothing if it was cleared during the delay.
    /// </summary>
    public bool triggered;
    /// <summary>
    /// The accepted object. For origin 5 only the first to enter is stored, and only its exit runs
    /// doExit.
    /// </summary>
    public GameObject otherObject;
    public LayerMask mascaraObjeto;
    /// <summary>
    /// Must be set by the caller before doReceivefromAguas, which reads it as the incoming color
    /// tag.
    /// </summary>
    public string tagReceived;
    public string tagcolor;

    private void Awake() {
        // Aguas must carry an AguasControlB; nearly every method here reads or writes its
        // hayOrigen, hayColor, llenadoTerminado or colorCubeta through agscr.
        agscr = Aguas.GetComponent<AguasControlB>();
    }
    // Use this for initialization
    void Start() {
        // Read here rather than in Awake; doInstanciarAgua and doExit use it to start and stop the
        // fountain sound.
        audioManager = AudioManager.instance;
        numOrigen5 = 0;
        contador = 0;
    }
    /// <summary>
    /// Frames counted by Update between overlap checks for origin 5.
    /// </summary>
    int contador;
    // Update is called once per frame
    void Update() {
        // Each lost-object branch runs doExit, then clears triggered and otherObject, so the same
        // exit is not repeated on the next frame.
        if (triggered) {
            // A destroyed object compares equal to null in Unity, so this catches the tracked
            // object removed without OnTriggerExit firing.
            if (!otherObject) {
                if (activateDebug) {
                    proceso = "Exit ASelf0";
                    Debug.Log("inactivado " + transform.parent.parent.parent.name);
                }
                doExit();
                triggered = false;
                otherObject = null;
            }
            // The null check skips the reference just cleared above; an object that is merely
            // inactive is handled the same as a destroyed one.
            if ((otherObject != null) && !otherObject.activeInHierarchy) {
                if (activateDebug) {
                    proceso = "Exit ASelf";
                    Debug.Log("inactivado " + transform.parent.parent.parent.name);
                }
                doExit();
                triggered = false;
                otherObject = null;
            }
            // With a second origin-5 object counted, the overlap is checked once every 102 frames:
            // contador climbs from 0 to 101, and the next frame resets it and checks, so the
            // interval depends on frame rate. If fewer than two colliders remain, only the
            // fountain is destroyed and the count returns to 1. This block still runs in a frame
            // where an exit above has just cleared triggered.
            if (agscr.hayOrigen == 5 && origen == 5 && numOrigen5 == 2) {
                if (contador > 100) {
                    contador = 0;
                    
                    doCheckCollision5();
                    if (!checkCollision5) {
                        Destroy(Agua2);
                        numOrigen5 = 1;
                    }
                }
                else {
                    contador++;
                }
            }

        }




    }


    private Collider other;
    /// <summary>
    /// The parameter shadows the field, hence this.other to keep the collider.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        this.other = other;
        if (activateDebug) {
            // The log walks three parent levels on both objects; the empty catch stops a shallower
            // hierarchy from throwing out of the trigger handler.
            try {
                proceso = "Enter OT";
                Debug.Log("triggerEnter 0 " + transform.parent.parent.parent.name + " " + other.gameObject.transform.parent.parent.parent.name + " " + other.gameObject.name);
            }
            catch {

            }
        }
        // Tags color1 to color6 become 1 to 6. For example, a "color3" object in a basin with
        // colorCubeta 3 is accepted, while in a basin with colorCubeta 2 it shows planoNoEntra
        // with materialColor3.
        tagcolor = other.gameObject.tag;
        if (tagcolor == "color1") {
            colorCubeta1 = 1;
        }
        if (tagcolor == "color2") {
            colorCubeta1 = 2;
        }
        if (tagcolor == "color3") {
            colorCubeta1 = 3;
        }
        if (tagcolor == "color4") {
            colorCubeta1 = 4;
        }
        if (tagcolor == "color5") {
            colorCubeta1 = 5;
        }
        if (tagcolor == "color6") {
            colorCubeta1 = 6;
        }
        if (colorCubeta == colorCubeta1) {
            activar = true;
            if (activateDebug) {
                Debug.Log("triggerEnter 0 " + transform.parent.parent.name + " " + other.gameObject.name);
            }
            // Only "Objeto" layer objects start a fill; a same-color collider on another layer
            // still sets activar.
            if (other.gameObject.layer == LayerMask.NameToLayer("Objeto")) {
                triggered = true;
                // The first origin-5 object becomes otherObject with numOrigen5 at 1. A later
                // matching enter while one is held only raises numOrigen5 to 2 and keeps the first
                // reference.
                if (origen == 5) {
                    if (otherObject == null) {

                        otherObject = other.gameObject;
                        nombreObjeto = other.gameObject.name;
                        numOrigen5 = 1;
                    }
                    else
                        numOrigen5 = 2;
                }
                else {
                    otherObject = other.gameObject;
                    nombreObjeto = other.gameObject.name;
                }
                // A trigger contact starts filling only while hayOrigen is 0; other values leave
                // triggered and otherObject set without spawning anything. doExit sets hayOrigen
                // to 9, not 0.
                if (agscr.hayOrigen == 0) {
                    agscr.llenadoTerminado = false;
                    doProcessEnter();

                }
            }
        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("Objeto") && origen != 5) {
            // If colorCubeta1 is outside 1 to 6, the plane is shown with whatever material it
            // already has.
            if (colorCubeta1 == 1) {
                planoNoEntra.GetComponent<Renderer>().material = materialColor1;
            }
            if (colorCubeta1 == 2) {
                planoNoEntra.GetComponent<Renderer>().material = materialColor2;
            }
            if (colorCubeta1 == 3) {
                planoNoEntra.GetComponent<Renderer>().material = materialColor3;
            }
            if (colorCubeta1 == 4) {
                planoNoEntra.GetComponent<Renderer>().material = materialColor4;
            }
            if (colorCubeta1 == 5) {
                planoNoEntra.GetComponent<Renderer>().material = materialColor5;
            }
            if (colorCubeta1 == 6) {
                planoNoEntra.GetComponent<Renderer>().material = materialColor6;
            }
            planoNoEntra.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other) {
        // Exit decodes colorCubeta1 again from the leaving object's tag before comparing.
        tagcolor = other.gameObject.tag;
        if (tagcolor == "color1") {
            colorCubeta1 = 1;
        }
        if (tagcolor == "color2") {
            colorCubeta1 = 2;
        }
        if (tagcolor == "color3") {
            colorCubeta1 = 3;
        }
        if (tagcolor == "color4") {
            colorCubeta1 = 4;
        }
        if (tagcolor == "color5") {
            colorCubeta1 = 5;
        }
        if (tagcolor == "color6") {
            colorCubeta1 = 6;
        }
        if (activateDebug) {
            try {
                proceso = "Exit OT";
                Debug.Log("triggerEXIT 0 " + transform.parent.parent.parent.name + " " + other.gameObject.transform.parent.parent.parent.name + " " + other.gameObject.name+ " "+proceso);
            }
            catch {

            }
        }
        // A matching exit clears activar even when the object is not on the Objeto layer.
        if (colorCubeta == colorCubeta1) {
            activar = false;
            if (activateDebug) {
                Debug.Log("triggerexit 0 " + transform.parent.parent.name + " " + other.gameObject.name);
            }
            if (other.gameObject.layer == LayerMask.NameToLayer("Objeto")) {
                nombreObjeto = other.gameObject.name;
                if (activateDebug) {
                    Debug.Log("triggerexit 1 " + transform.parent.parent.name + " " + other.gameObject.name);
                }

                // For origin 5 a second object leaving does not end the fill; only otherObject
                // does. otherObject is not cleared here, unlike in Update.
                if (origen == 5) {
                    if (activateDebug) {
                        Debug.Log("ONtriggerExit otherObject " + otherObject);
                        Debug.Log("ONtriggerExit other.gameObject " + other.gameObject);
                    }
                    if (otherObject == other.gameObject) {
                        if (activateDebug) {
                            Debug.Log("ONtriggerExit doExit 5");
                        }
                        triggered = false;
                        doExit();
                    }
                }
                else {
                    if (activateDebug) {
                        Debug.Log("ONtriggerExit doExit normal");
                    }
                    triggered = false;
                    doExit();
                }



            }
        }
        else if (origen != 5) {
            planoNoEntra.SetActive(false);
        }

    }
    /// <summary>
    /// Entry for an incoming color that arrives without a trigger contact. Unlike OnTriggerEnter,
    /// it checks neither hayOrigen nor the layer and goes straight to doProcessEnter on a match.
    /// For origin 5 it first counts colliders at the basin: two or more set numOrigen5 to 2,
    /// otherwise 1.
    /// </summary>
    public void doReceivefromAguas() {
        tagcolor = tagReceived;
        proceso = "Enter Aguas";
        if (tagcolor == "color1") {
            colorCubeta1 = 1;
        }
        if (tagcolor == "color2") {

            colorCubeta1 = 2;
        }
        if (tagcolor == "color3") {

            colorCubeta1 = 3;
        }
        if (tagcolor == "color4") {

            colorCubeta1 = 4;
        }
        if (tagcolor == "color5") {

            colorCubeta1 = 5;
        }
        if (tagcolor == "color6") {

            colorCubeta1 = 6;
        }
        if (colorCubeta == colorCubeta1) {
            if (origen == 5) {
                doCheckCollision5();
                if (checkCollision5) {
                    numOrigen5 = 2;
                }
                else
                    numOrigen5 = 1;
            }
            if (activateDebug) {
                try {
                    // otherObject may be null on this path; the empty catch absorbs the failed
                    // log.
                    Debug.Log("triggerEnter Aguas " + transform.parent.parent.parent.name + " " + otherObject.transform.parent.parent.parent.name + " " + otherObject.name);
                }
                catch {

                }
            }
            doProcessEnter();
        }
        else {
            // A mismatched color drops the tracked object reference.
            otherObject = null;
        }
    }
    /// <summary>
    /// Claims the shared AguasControlB for this origin and color, marks the basin triggered, spawns
    /// water and fountain, and schedules doActivarEsfera. hayOrigen is written here and again at
    /// the end of doInstanciarAgua.
    /// </summary>
    public void doProcessEnter() {
        
        
        agscr.hayOrigen = origen;
        if (activateDebug) {
            Debug.Log("doProcessEnter origen " + origen);
        }
        if (activateDebug) {
            Debug.Log("doProcessEnter origen 2 " +agscr.hayOrigen);
        }
        agscr.hayColor = tagcolor;
        triggered = true;
        if (activateDebug) {
            try {
                Debug.Log("triggerEnter 2 " + transform.parent.parent.parent.name + " " + otherObject.transform.parent.parent.parent.name + " " + otherObject.name);
            }
            catch {

            }
        }
        ontrigger = true;
       
        if (activateDebug) {
            Debug.Log("doProcessEnter tagcolor " + tagcolor);
        }
        // tagcolor and colorCubeta1 come from the same tag on both entry paths, so the override
        // below normally gives the same number.
        if (tagcolor == "color1") {
            color = 1;
        }
        if (tagcolor == "color2") {
            color = 2;
        }
        if (tagcolor == "color3") {
            color = 3;
        }
        if (tagcolor == "color4") {
            color = 4;
        }
        if (tagcolor == "color5") {
            color = 5;
        }
        if (tagcolor == "color6") {
            color = 6;
        }
        ontrigger = true;

        if (activarFuente) {
            // If colorCubeta1 is outside 1 to 6, the prefabs keep the choice from an earlier fill
            // (null on the first), and doInstanciarAgua instantiates that.
            if (colorCubeta1 == 1) {                
                prefabAgua = prefabAgua1;
                prefabFuente = prefabFuente1;
                color = 1;
            }
            if (colorCubeta1 == 2) {              
                prefabAgua = prefabAgua2;
                prefabFuente = prefabFuente2;
                color = 2;
            }
            if (colorCubeta1 == 3) {
                               
                prefabAgua = prefabAgua3;
                prefabFuente = prefabFuente3;
                color = 3;
            }
            if (colorCubeta1 == 4) {                
                prefabAgua = prefabAgua4;
                prefabFuente = prefabFuente4;
                color = 4;
            }
            if (colorCubeta1 == 5) {                
                prefabAgua = prefabAgua5;
                prefabFuente = prefabFuente5;
                color = 5;
            }
            if (colorCubeta1 == 6) {                
                prefabAgua = prefabAgua6;
                prefabFuente = prefabFuente6;
                color = 6;
            }
            
            doInstanciarAgua();
        }
        tagName = tagcolor;
        // Invoke goes by method name, so renaming doActivarEsfera would stop the spheres from
        // appearing without any compile error.
        Invoke("doActivarEsfera", espera);
    }
    /// <summary>
    /// Tears down the fill only while this basin still owns the shared origin: water and fountain
    /// are removed, all selected spheres and cascades are hidden, and the basin's own color tag and
    /// origin 9 are published. If another basin owns it, only this basin's fountain is destroyed.
    /// </summary>
    void doExit() {
        if (activateDebug) {
            Debug.Log("doExit "+agscr.hayOrigen+" "+origen);
        }
        if (agscr.hayOrigen == origen) {
            agscr.llenadoTerminado = false;

            if (activateDebug) {
                Debug.Log("doExit0 ");
            }


            if (activarFuente) {
                Destroy(Agua1);
                Destroy(Agua2);
                // numFuentes counts running fountains across basins while chequearFuentes is set;
                // type 3 added none, so it takes none off. The sound stops when it reaches zero or
                // below, so when counting is off, each exit reaching this block stops the sound.
                if (ControladorJuego.chequearFuentes && tipoFuente != 3) {
                    ControladorJuego.numFuentes--;
                }
                if (ControladorJuego.numFuentes <= 0) {
                    audioManager.StopSound(SonidoFuente);
                }
            }
            ontrigger = false;
            // Only the objects are hidden; esf1Activada to esf4Activada stay true, unlike in
            // doDesactivarEsfera.
            if (esf1) {
                esfera1.SetActive(false);
                esferaCascada1.SetActive(false);
                Cascada1.SetActive(false);
            }
            if (esf2) {
                esfera2.SetActive(false);
                esferaCascada2.SetActive(false);
                Cascada2.SetActive(false);
            }
            if (esf3) {
                esfera3.SetActive(false);
                esferaCascada3.SetActive(false);
                Cascada3.SetActive(false);
            }
            if (esf4) {
                esfera4.SetActive(false);
                esferaCascada4.SetActive(false);
                Cascada4.SetActive(false);
            }
            // This is the basin's own color, not the leaving object's, written back as a "colorN"
            // tag.
            if (colorCubeta == 1) {
                agscr.colorCubeta = "color1";
            }
            if (colorCubeta == 2) {
                agscr.colorCubeta = "color2";
            }
            if (colorCubeta == 3) {
                agscr.colorCubeta = "color3";
            }
            if (colorCubeta == 4) {
                agscr.colorCubeta = "color4";
            }
            if (colorCubeta == 5) {
                agscr.colorCubeta = "color5";
            }
            if (colorCubeta == 6) {
                agscr.colorCubeta = "color6";
            }
            agscr.hayOrigen = 9;//se pone a 9 porque no existe ese origen
                                
        }

        else {
            if (activateDebug) {
                Debug.Log("doExit1 ");
            }

            if (activarFuente) {
                Destroy(Agua2);
            }
        }

    }
    /// <summary>
    /// Runs once the Invoke delay ends; an exit in the meantime has cleared triggered, and then
    /// nothing happens. Otherwise it marks filling done, tags and shows the selected spheres, and
    /// opens the cascades only if activar still holds. The local contador counts spheres and is
    /// separate from the field Update uses.
    /// </summary>
    void doActivarEsfera() {
        if (triggered) {

            agscr.llenadoTerminado = true;
            int contador = 0;
            if (esf1) {
                esfera1.gameObject.tag = tagName;
                esfera1.SetActive(true);
                esf1Activada = true;
                contador++;
            }
            if (esf2) {
                esfera2.gameObject.tag = tagName;
                esfera2.SetActive(true);
                esf2Activada = true;
                contador++;
            }
            if (esf3) {
                esfera3.gameObject.tag = tagName;
                esfera3.SetActive(true);
                esf3Activada = true;
                contador++;
            }
            if (esf4) {
                esfera4.gameObject.tag = tagName;
                esfera4.SetActive(true);
                esf4Activada = true;
                contador++;
            }
            if (activar) {
                doActivarCascada();
            }
          
        }

    }
    /// <summary>
    /// Hides the selected spheres and clears their activation flags, leaving cascades and cascade
    /// spheres as they are.
    /// </summary>
    void doDesactivarEsfera() {
        if (esf1) {
            esfera1.SetActive(false);
            esf1Activada = false;
        }
        if (esf2) {
            esfera2.SetActive(false);
            esf2Activada = false;
        }
        if (esf3) {
            esfera3.SetActive(false);
            esf3Activada = false;
        }
        if (esf4) {
            esfera4.SetActive(false);
            esf4Activada = false;
        }
    }
    /// <summary>
    /// Origins 1 to 4 put the water 14.32 units out along one axis and 3.9 down, turned -90, 0, 90
    /// or 180 degrees about Y. Assigning transform.parent keeps the world position, so
    /// localPosition is set again to measure the offset from the basin. The rotation stays the
    /// world rotation given to Instantiate. An origen outside 1 to 5 creates no water, and Agua1
    /// keeps its previous object.
    /// </summary>
    void doInstanciarAgua() {
        if (origen == 1) {
            Agua1 = Instantiate(prefabAgua, new Vector3(-14.32f, -3.9f, 0.0f), Quaternion.Euler(0, -90f, 0));
            Agua1.transform.parent = transform;
            Agua1.transform.localPosition = new Vector3(-14.32f, -3.9f, 0.0f);
            Agua1.transform.localScale = new Vector3(2.9f, 4f, 2.7f);
        }

        if (origen == 2) {
          
            Agua1 = Instantiate(prefabAgua, new Vector3(-0f, -3.9f, 14.32f), Quaternion.Euler(0, 0, 0));
            Agua1.transform.parent = transform;
            Agua1.transform.localPosition = new Vector3(-0f, -3.9f, 14.32f);
            Agua1.transform.localScale = new Vector3(2.9f, 4f, 2.7f);
        }
        if (origen == 3) {
            Agua1 = Instantiate(prefabAgua, new Vector3(14.32f, -3.9f, 0.0f), Quaternion.Euler(0, 90f, 0));
            Agua1.transform.parent = transform;
            Agua1.transform.localPosition = new Vector3(14.32f, -3.9f, 0.0f);
            Agua1.transform.localScale = new Vector3(2.9f, 4f, 2.7f);

        }
        if (origen == 4) {

            Agua1 = Instantiate(prefabAgua, new Vector3(0f, -3.9f, -14.32f), Quaternion.Euler(0, 180f, 0));
            Agua1.transform.parent = transform;
            Agua1.transform.localPosition = new Vector3(0f, -3.9f, -14.32f);
            Agua1.transform.localScale = new Vector3(2.9f, 4f, 2.7f);

        }
        if (origen == 5) {
            // Origin 5 uses a closer, higher spot, 11.6 out and 1.5 down, with a smaller scale of
            // 2.9, 2, 2.
            Agua1 = Instantiate(prefabAgua, new Vector3(0f, -1.5f, 11.6f), Quaternion.Euler(0, 180f, 0));
            Agua1.transform.parent = transform;
            Agua1.transform.localPosition = new Vector3(0f, -1.5f, 11.6f);
            Agua1.transform.localScale = new Vector3(2.9f, 2f, 2f);
        }
        
       
        
        // This local espera is the fountain's height above the basin and hides the field used as
        // the Invoke delay: 23.12 normally, 15.5 for tipoFuente 2.
        float espera = 23.12f;
        if (tipoFuente == 2) {
            espera = 15.5f;
        }
        if (tipoFuente != 3) {
            Agua2 = Instantiate(prefabFuente, new Vector3(0.11f, espera, -0.16f), Quaternion.Euler(0, 0, 0));
            Agua2.transform.parent = transform;
            Agua2.transform.localPosition = new Vector3(0.11f, espera, -0.16f);
            // The sound depends on sonidoFuen being 1, but the count below rises whenever
            // chequearFuentes is set, whether or not the sound played.
            if (UIManagerScript.sonidoFuen == 1) {
                audioManager.PlaySound(SonidoFuente);
            }
            if (ControladorJuego.chequearFuentes) {
                ControladorJuego.numFuentes++;
            }
        }
        
        // hayOrigen is written again after spawning, as doProcessEnter already did.
        agscr.hayOrigen = origen;
    }
    /// <summary>
    /// For each selected set, shows the sphere and cascade, stamps the cascade sphere with tagName
    /// and passes color to the cascade's CascadaTest; a cascade without that component throws here.
    /// </summary>
    void doActivarCascada() {
        if (esf1) {
            esfera1.SetActive(true);
            Cascada1.SetActive(true);
            esferaCascada1.gameObject.tag = tagName;
            CascadaTest cascadaT = Cascada1.GetComponent<CascadaTest>();
            cascadaT.color = color;

        }
        if (esf2) {
            esfera2.SetActive(true);
            Cascada2.SetActive(true);
            esferaCascada2.gameObject.tag = tagName;
            CascadaTest cascadaT = Cascada2.GetComponent<CascadaTest>();
            cascadaT.color = color;
        }
        if (esf3) {
            esfera3.SetActive(true);
            Cascada3.SetActive(true);
            esferaCascada3.gameObject.tag = tagName;
            CascadaTest cascadaT = Cascada3.GetComponent<CascadaTest>();
            cascadaT.color = color;
        }
        if (esf4) {
            esfera4.SetActive(true);
            Cascada4.SetActive(true);
            esferaCascada4.gameObject.tag = tagName;
            CascadaTest cascadaT = Cascada4.GetComponent<CascadaTest>();
            cascadaT.color = color;
        }
    }
    /// <summary>
    /// Radius of the overlap test around the basin's own pivot in doCheckCollision5.
    /// </summary>
    private float sphereRadius = 0.4f;
    Vector3 vector2;
    string colorAChequear;
    bool checkCollision5;
    /// <summary>
    /// For origin 5: 1 while one object is counted, 2 once a second is found; Update re-checks only
    /// while it is 2.
    /// </summary>
    public int numOrigen5;

    /// <summary>
    /// Runs an overlap test at the basin's position on mascaraObjeto. More than one collider is
    /// required, so a single object inside leaves checkCollision5 false, while two colliders within
    /// 0.4 units give Length 2 and set it true.
    /// </summary>
    void doCheckCollision5() {
        checkCollision5 = false;
        if (activateDebug) {
            Debug.Log("FuenteCubetaB- entra doCheckCollision1 ");
        }
        vector2 = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        if (activateDebug) {
            Debug.Log("FuenteCubetaB-vector2 Collider1 " + vector2);
        }
        Collider[] colliders = Physics.OverlapSphere(vector2, sphereRadius, mascaraObjeto);
        if (activateDebug) {
            Debug.Log("FuenteCubetaB- colliderlength " + colliders.Length);
        }
        if (colliders.Length > 1) {
            checkCollision5 = true;
        }



    }
    /// <summary>
    /// Sound name passed to AudioManager to start and stop the fountain sound.
    /// </summary>
    string SonidoFuente = "SonidoFuente";
    private AudioManager audioManager;
}
