/*
 * Builds a puzzle level's board from a serialized Save record, writes the current board back into
 * such records, and runs the hint, solution-credit, rating-prompt and store exits of a level
 * scene. Start resets the basin count, loads the level through doCargarEscena, and then publishes
 * that count as ControladorJuego.requiredFuentes. Each loader picks its source from the platform
 * and the design flag, deserializes the record into the shared save field, and passes it to a
 * builder chosen by tipoSolucion: the full layout when it is 0, or one color of hint pieces when
 * it is 1. The builders and the hint search pass each entry through shared fields (piezaCargada,
 * posx, posy, posz, fijo), so these must be set before any helper runs. Each saved entry carries a
 * fijo code: Y or N for the level's own pieces, or a digit from 1 to 6 for pieces tagged color1 to
 * color6.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Any public method here can be called from outside. Inside the class, the loaders call the
/// builders, and the builders call the hint search or the per-shape hint helpers.
/// </summary>
public class SaveLoadManager : MonoBehaviour
{
    /// <summary>
    /// Every save entry point sets this to true, every load entry point sets checkCargar to true,
    /// and neither flag is cleared in this class.
    /// </summary>
    public bool checkSalvar;
    public bool checkCargar;
    /// <summary>
    /// Prefabs for full-layout loading. Matching uses string.Contains, not equality: an entry named
    /// X12 would spawn both a prefab named X1 and one named X12.
    /// </summary>
    public GameObject[] prefabPiezas;
    /// <summary>
    /// Holds the prefab matched most recently in the build loops.
    /// </summary>
    private GameObject prefabPieza1;
    [Space(2)]
    public GameObject prefabCirculo3c1;
    public GameObject prefabCirculo3c2;
    public GameObject prefabCirculo3c3;
    public GameObject prefabCirculo3c4;
    public GameObject prefabCirculo3c5;
    public GameObject prefabCirculo3c6;
    [Space(2)]
    public GameObject prefabCurvac1;
    public GameObject prefabCurvac2;
    public GameObject prefabCurvac3;
    public GameObject prefabCurvac4;
    public GameObject prefabCurvac5;
    public GameObject prefabCurvac6;
    [Space(2)]
    public GameObject prefabRectac1;
    public GameObject prefabRectac2;
    public GameObject prefabRectac3;
    public GameObject prefabRectac4;
    public GameObject prefabRectac5;
    public GameObject prefabRectac6;
    string nombre;
    /// <summary>
    /// Scratch array that every tag search reuses. Its contents matter only until the next
    /// FindGameObjectsWithTag call.
    /// </summary>
    public GameObject[] respawns;
    /// <summary>
    /// Number of laid entries whose names contain Cub. Start and doRestartLevel reset it to 0
    /// before loading so it is not doubled. doProcesoPistas compares the number of hints given
    /// against it.
    /// </summary>
    public int contadorFuentes;
    /// <summary>
    /// Number of hint colors shown so far. Only doProcesoPistas increases it.
    /// </summary>
    public int contadorColores;
    /// <summary>
    /// The record most recently deserialized by any loader. Every builder reads its parallel lists
    /// with one shared index i.
    /// </summary>
    public Save save;
    public Transform planoGuia;
    /// <summary>
    /// Remaining solution credits, written to the PlayerPrefs key NumSoluciones whenever the value
    /// changes. Because the field is static, it keeps its value across scene loads.
    /// </summary>
    public static int numSoluciones = 0;
    /// <summary>
    /// botonStoreDown sets this to 1 before opening the Store scene. Start reads it on the next
    /// load of this scene and clears it.
    /// </summary>
    public static int accesoStore = 0;
    public Text textNumSombra;
    public Text textNumS;

    private int solution;
    public GameObject solutionButton;
    public Animator completeOff;
    public Animator solutionOff;
    public GameObject cajaSolution;
    public Animator noMoreOff;
    public GameObject cajaNoMore;
    private int solucionadoAntes;

    public GameObject MenuButton;
    public GameObject RewardedButton;
    public GameObject SoundButton;
    public GameObject MusicButton;
    public GameObject RestartButton;

    public GameObject NextButton;
    public GameObject botonNumSol;
    public Text barra;
    public Text barra1;
    public GameObject lightBulb;
    public Text numSol;

    public GameObject cajaComplete;
    public GameObject cajaRate;

    public GameObject objeto;
    /// <summary>
    /// Shows a short code written by whichever load path ran last. Start sets it to 0 before
    /// loading.
    /// </summary>
    public Text origenFile;
    /// <summary>
    /// Assigned from AudioManager.instance in Start, so any sound call made before Start finds this
    /// field unassigned.
    /// </summary>
    AudioManager audioManager;

    /// <summary>
    /// Sound names passed to AudioManager.PlaySound and AudioManager.StopSound.
    /// </summary>
    private string SonidoFuente = "SonidoFuente";
    private string Chill = "Chill";
    private string click = "Click";
    private string MusicaLevel = "MusicaLevel";
    /// <summary>
    /// Level number used to build resource file names. doCargarEscenaResources always sets it from
    /// ControladorJuego.nivelActual. doCargarSolucionResources sets it in parte 9 only while it is
    /// still 0.
    /// </summary>
    private int nivelActualFire;
    /// <summary>
    /// When 0, loaders lay the full record. When 1, they lay one color of hint pieces instead.
    /// doSolucionLevel sets it to 1 only for the duration of its doCargarSolucion call.
    /// </summary>
    public int tipoSolucion;

    /// <summary>
    /// Per-entry scratch fields: the entry's name, position and fijo code. The builders write them
    /// before calling doBuscarPieza or a shape helper, which read these fields instead of taking
    /// parameters.
    /// </summary>
    private string piezaCargada;
    private float posx;
    private float posy;
    private float posz;
    private string fijo;
    /// <summary>
    /// mostradoColorN becomes true once that color's hint pieces have been laid, so doProcesoPistas
    /// does not offer that color again.
    /// </summary>
    public bool mostradoColor1;
    public bool mostradoColor2;
    public bool mostradoColor3;
    public bool mostradoColor4;
    public bool mostradoColor5;
    public bool mostradoColor6;
    /// <summary>
    /// The slot read from a MoveLinea color array during doBuscarPieza.
    /// </summary>
    public GameObject pieza;
    /// <summary>
    /// Result of doBuscarPieza: true when the current entry already has a matching piece on the
    /// board.
    /// </summary>
    public bool encontrada;
    /// <summary>
    /// Result of doProcesoColor: true when at least one solution piece of the color in procesoColor
    /// is missing from the board.
    /// </summary>
    public bool mostrarColor;
    /// <summary>
    /// mostrarFound makes doProcesoPistas stop after the first color it chooses. mostrarColorN
    /// records which color that was.
    /// </summary>
    public bool mostrarFound;
    public bool mostrarColor1;
    public bool mostrarColor2;
    public bool mostrarColor3;
    public bool mostrarColor4;
    public bool mostrarColor5;
    public bool mostrarColor6;
    /// <summary>
    /// The color digit, 1 to 6, that doProcesoColor, doBuscarPieza and doProcesoPiezas1 work on.
    /// doProcesoPistas leaves it set to the last color it tried.
    /// </summary>
    public string procesoColor;
    /// <summary>
    /// Resource name built by doCargarEscenaResources.
    /// </summary>
    private string fichero;

    void Start()
    {
        audioManager = AudioManager.instance;

        // Reset before loading, because doProcesoPiezas only ever adds to it.
        contadorFuentes = 0;
        solution = 0;
        origenFile.text = "0";

        // accesoStore is 1 only when this scene is reached again from the Store scene.
        if (accesoStore == 0)
        {
            // When accesoStore is 0, the level is laid only if UIManagerSelScript.var_solucion is
            // 0. Otherwise the board stays empty and contadorFuentes stays 0.
            if (UIManagerSelScript.var_solucion == 0)
            {
                doCargarEscena();
            }
        }
        else
        {
            // Cleared before loading so the next ordinary entry to the scene takes the other
            // branch.
            accesoStore = 0;
            doCargarEscena();
            // botonStoreDown stopped these sounds, so they are restarted if the saved settings are
            // on. A missing key counts as on, because the default is 1.
            int sonido1 = PlayerPrefs.GetInt("Soundlevel", 1);

            if (sonido1 == 1)
            {
                audioManager.PlaySound("Chill");
            }

            int musica1 = PlayerPrefs.GetInt("MusicaON", 1);

            if (musica1 == 1)
            {
                audioManager.PlaySound("MusicaLevel");
            }
        }

        // Published after loading, so it holds the number of Cub entries just laid. For example,
        // three basins in the file gives 3.
        ControladorJuego.requiredFuentes = contadorFuentes;
        solutionButton.SetActive(true);
        // Reads the credit count from PlayerPrefs into the static field and shows it on both
        // labels.
        doRecuperarSoluciones();

    }

    /// <summary>
    /// Serializes the live board to gamesave{level}.bytes. For example, level 7 writes
    /// gamesave7.bytes.
    /// </summary>
    public void salvarEscena()
    {
        checkSalvar = true;

        Save save = CreateSaveGameObject();

        // A relative path, so it resolves against the process working directory; in the editor
        // that is the project folder.
        string nombreFichero = "Assets/Resources/";

        BinaryFormatter binaryFormatter = new BinaryFormatter();

        string f1 = "gamesave" + ControladorJuego.nivelActual + ".bytes";
        if (File.Exists(nombreFichero + f1))
        {
            File.Delete(nombreFichero + f1);
        }

        FileStream fi = File.Create(nombreFichero + f1);
        binaryFormatter.Serialize(fi, save);
        fi.Close();
    }

    /// <summary>
    /// Works like salvarEscena but writes so{level}.bytes, the same base name that
    /// doCargarSolucionResources loads as a resource (for example, so7 for level 7).
    /// </summary>
    public void salvarEscenaSolucion()
    {
        checkSalvar = true;

        Save save = CreateSaveGameObject();

        string nombreFichero = "Assets/Resources/";

        BinaryFormatter binaryFormatter = new BinaryFormatter();

        string f1 = "so" + ControladorJuego.nivelActual + ".bytes";
        if (File.Exists(nombreFichero + f1))
        {
            File.Delete(nombreFichero + f1);
        }

        FileStream fi = File.Create(nombreFichero + f1);
        binaryFormatter.Serialize(fi, save);
        fi.Close();
    }

    /// <summary>
    /// Chooses where the level comes from. When var_design is 0, only the macOS editor reads the
    /// design folder and every other platform reads Resources. When var_design is non-zero, every
    /// platform takes the design path, which itself falls back to Resources if the file is missing.
    /// </summary>
    public void doCargarEscena()
    {
        // Exceptions from either loader are swallowed. A failed load returns normally and leaves
        // in the scene any pieces laid before the failure.
        try
        {
            if (UIManagerSelScript0.var_design == 0)
            {
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    doCargarEscenaDesign();
                }
                else
                {
                    doCargarEscenaResources();
                }
            }
            else
            {
                doCargarEscenaDesign();
            }
        }
        catch
        {
        }
    }

    public void doCargarEscenaResources()
    {
        checkCargar = true;

        try
        {
            // Every branch ends with nivelActualFire equal to ControladorJuego.nivelActual.
            if (UIManagerSelScript0.parte == 9)
            {
                nivelActualFire = ControladorJuego.nivelActual;
                if (nivelActualFire == 0)
                {
                    nivelActualFire = ControladorJuego.nivelActual;
                }

            }
            else
            {
                nivelActualFire = ControladorJuego.nivelActual;
            }

        }
        catch
        {
        }
        try
        { 
            // Builds the resource name without an extension: level 12 gives gm12 and level 0 gives
            // gm. Resources.Load finds a .bytes file under that name as a TextAsset.
            if (ControladorJuego.nivelActual != 0)
            {
                fichero = "gm" + nivelActualFire;
            }
            else
            {
                fichero = "gm";
            }
            
        }
        catch
        {
        }

        // The code is written before the lookup, so it stays set even when the asset is not found.
        origenFile.text = "RE";
        TextAsset textAsset = Resources.Load<TextAsset>(fichero);

        // If the asset is missing, nothing is laid and contadorFuentes stays 0.
        if (textAsset != null)
        {

            // The asset's raw bytes are wrapped in a MemoryStream so BinaryFormatter can read them
            // without any file handle.
            Stream stream = new MemoryStream(textAsset.bytes);
            BinaryFormatter bf = new BinaryFormatter();
            save = (Save)bf.Deserialize(stream);

            // Always builds the full layout, whatever value tipoSolucion holds.
            doProcesoPiezas();
        }
    }

    /// <summary>
    /// Reads gm{level}.bytes from a platform-specific place: persistentDataPath on Android, one
    /// fixed folder on the macOS editor, and another fixed folder everywhere else.
    /// </summary>
    public void doCargarEscenaDesign()
    {
        checkCargar = true;

        string f1; 
        string filePath;

        if (Application.platform == RuntimePlatform.Android)
        {
            // The leading slash joins the name onto persistentDataPath, which has no trailing
            // separator. Level 3 gives persistentDataPath + /gm3.bytes.
            f1 = "/gm" + ControladorJuego.nivelActual + ".bytes";
            filePath = Application.persistentDataPath + f1;
            origenFile.text = "PA";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            string var_ruta = "/users/designer/Desktop/Nuevos/niveles/";
            f1 = "gm" + ControladorJuego.nivelActual + ".bytes";
            filePath = var_ruta + f1;
            origenFile.text = "PO";
        }
        else
        {
            string var_ruta = "C:/Dev/Unity/waterfall/NUEVOS/niveles/";
            f1 = "gm" + ControladorJuego.nivelActual + ".bytes";
            filePath = var_ruta + f1;
            origenFile.text = "PW";
        }

        // If the file is missing, this falls back to the Resources copy. That path lays the full
        // layout even in hint mode.
        if (File.Exists(filePath))
        {
            Stream stream = null;
            try
            {

                stream = new FileStream(filePath, FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();
                save = (Save)bf.Deserialize(stream);

                // When tipoSolucion is 1, only the hint color held in procesoColor is laid.
                if (tipoSolucion == 0)
                {
                    doProcesoPiezas();
                }
                else
                {
                    doProcesoPiezas1();
                }
                stream.Close();
            }
            catch
            {
                if (stream != null) { stream.Close(); }

            }
        }
        else
        {
            doCargarEscenaResources();
        }


    }

    /// <summary>
    /// Offers the rating box once per listed level until the player rates. RateDone set to 1 stops
    /// all further prompts. RateMostrado{level} (for example, RateMostrado20) records that this
    /// level has already made its offer.
    /// </summary>
    public void doProcessRate()
    {

        int rateDone = PlayerPrefs.GetInt("RateDone", 0);


        if (rateDone == 0)
        {
            if (ControladorJuego.nivelActual == 10 || ControladorJuego.nivelActual == 20 ||
            ControladorJuego.nivelActual == 30 || ControladorJuego.nivelActual == 40 ||
            ControladorJuego.nivelActual == 60 || ControladorJuego.nivelActual == 70 ||
            ControladorJuego.nivelActual == 80 || ControladorJuego.nivelActual == 90 ||
            ControladorJuego.nivelActual == 110 || ControladorJuego.nivelActual == 120 ||
            ControladorJuego.nivelActual == 130 || ControladorJuego.nivelActual == 140 ||
            ControladorJuego.nivelActual == 160 || ControladorJuego.nivelActual == 170 ||
            ControladorJuego.nivelActual == 180 || ControladorJuego.nivelActual == 190 ||
            ControladorJuego.nivelActual == 260 || ControladorJuego.nivelActual == 270 ||
            ControladorJuego.nivelActual == 280 || ControladorJuego.nivelActual == 290 ||
            ControladorJuego.nivelActual == 410 || ControladorJuego.nivelActual == 420 ||
            ControladorJuego.nivelActual == 430 || ControladorJuego.nivelActual == 440 ||
            ControladorJuego.nivelActual == 460 || ControladorJuego.nivelActual == 470 ||
            ControladorJuego.nivelActual == 480 || ControladorJuego.nivelActual == 490)
            {
                string parteRate = "RateMostrado" + ControladorJuego.nivelActual;
                int rateMostrado = PlayerPrefs.GetInt(parteRate, 0);
                if (rateMostrado == 0)
                {
                    // Pieces and HUD buttons are locked now, and the box appears two seconds
                    // later. doNotNow or doRate unlock them again.
                    ControladorJuego.piezasMovibles = false;
                    doDesactivarBotones();
                    // Invoke finds the method by its name, so renaming showRateUs silently stops
                    // the prompt with no compile error.
                    Invoke("showRateUs", 2f);
                    // Stored before the box appears, so leaving the level within those two seconds
                    // still counts this level's prompt as shown.
                    PlayerPrefs.SetInt(parteRate, 1);
                }
            }
        }
    }

    public void showRateUs()
    {
        cajaRate.SetActive(true);
    }

    /// <summary>
    /// Closes the rating box without setting RateDone, so a later listed level can prompt again.
    /// </summary>
    public void doNotNow()
    {
        audioManager.PlaySound(click);
        cajaRate.SetActive(false);
        ControladorJuego.piezasMovibles = true;
        doActivarBotones();
    }

    /// <summary>
    /// Stores RateDone before opening the store page so that no later level prompts, then unlocks
    /// play in the same way doNotNow does.
    /// </summary>
    public void doRate()
    {
        audioManager.PlaySound(click);
        PlayerPrefs.SetInt("RateDone", 1);
        Application.OpenURL("https://itunes.apple.com/cr/app/flow-water-fountain-3d-puzle/idYOUR_APP_ID?mt=8");
        cajaRate.SetActive(false);
        ControladorJuego.piezasMovibles = true;
        doActivarBotones();
    }

    /// <summary>
    /// Routes solution records the same way doCargarEscena routes level records, except that the
    /// Windows editor also uses the design folder. There is no catch here, so exceptions from
    /// doCargarSolucionResources reach the caller.
    /// </summary>
    public void doCargarSolucion()
    {
        if (UIManagerSelScript0.var_design == 0)
        {
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                doCargarSolucionDesign();
            }
            else
            {
                doCargarSolucionResources();
            }
        }
        else
        {
            doCargarSolucionDesign();
        }
    }

    public void doCargarSolucionResources()
    {
        checkCargar = true;
        // Unlike doCargarEscenaResources, in parte 9 a non-zero nivelActualFire is kept. The file
        // name then follows the level last stored in that field rather than the current level.
        if (UIManagerSelScript0.parte == 9)
        {
            if (nivelActualFire == 0)
            {
                nivelActualFire = ControladorJuego.nivelActual;
            }

        }
        else
        {
            nivelActualFire = ControladorJuego.nivelActual;
        }

        string f1;
        // Level 12 looks up so12. Level 0 looks up so1, not so.
        if (ControladorJuego.nivelActual != 0)
        {
            f1 = "so" + nivelActualFire;
        }
        else
        {
            f1 = "so1";
        }
        TextAsset textAsset = Resources.Load<TextAsset>(f1);

        // If the asset is missing, nothing is laid, but when called from doSolucionLevel the
        // credit has already been spent.
        if (textAsset != null)
        {

            Stream stream = new MemoryStream(textAsset.bytes);
            BinaryFormatter bf = new BinaryFormatter();
            save = (Save)bf.Deserialize(stream);

            // When tipoSolucion is 0, every solution piece is laid. When it is 1, doProcesoPistas
            // picks a color and sets procesoColor, then doProcesoPiezas1 lays only that color, so
            // these two calls must run in this order.
            if (tipoSolucion == 0)
            {
                doProcesoSolucion();
            }
            else
            {
                doProcesoPistas();
                doProcesoPiezas1();
            }
        }

    }

    /// <summary>
    /// Design-folder version for so{level}.bytes, using the same platform paths as
    /// doCargarEscenaDesign. If the file is missing, it falls back to doCargarSolucionResources.
    /// </summary>
    public void doCargarSolucionDesign()
    {
        checkCargar = true;

        string f1;
        string filePath;

        if (Application.platform == RuntimePlatform.Android)
        {
            f1 = "/so" + ControladorJuego.nivelActual + ".bytes";
            filePath = Application.persistentDataPath + f1;
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            string var_ruta = "/users/designer/Desktop/Nuevos/niveles/";
            f1 = "so" + ControladorJuego.nivelActual + ".bytes";
            filePath = var_ruta + f1;
        }
        else
        {
            string var_ruta = "C:/Dev/Unity/waterfall/NUEVOS/niveles/";
            f1 = "so" + ControladorJuego.nivelActual + ".bytes";
            filePath = var_ruta + f1;
        }

        if (File.Exists(filePath))
        {
            Stream stream = null;
            try
            {

                stream = new FileStream(filePath, FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();
                save = (Save)bf.Deserialize(stream);

                if (tipoSolucion == 0)
                {
                    doProcesoSolucion();
                }
                else
                {
                    doProcesoPistas();
                    doProcesoPiezas1();
                }

                stream.Close();
            }
            catch
            {
                if (stream != null) { stream.Close(); }
            }
        }
        else
        {
            doCargarSolucionResources();
        }
    }

    /// <summary>
    /// Lays every entry of save at its saved position with identity rotation. Entries whose names
    /// contain Cub are added to contadorFuentes.
    /// </summary>
    public void doProcesoPiezas()
    {
        for (int i = 0; i < save.pieza.Count; i++)
        {
            piezaCargada = save.pieza[i];
            posx = save.positionx[i];
            posy = save.positiony[i];
            posz = save.positionz[i];

            // If a record has no fijo item at this index, the indexer throws and the entry is
            // treated as N.
            try { fijo = save.fijo[i]; } catch { fijo = "N"; }

            // Counted once per entry, even when the name matches no prefab.
            if (piezaCargada.Contains("Cub"))
            {
                contadorFuentes++;
            }

            int j = 0;
            // j advances alongside the foreach, so prefabPiezas[j] is always the same object as g.
            foreach (GameObject g in prefabPiezas)
            {

                if (piezaCargada.Contains(prefabPiezas[j].name))
                {
                    prefabPieza1 = g;
                    objeto = Instantiate(prefabPieza1, new Vector3(posx, posy, posz), Quaternion.identity);
                    // Y marks a fixed piece, and the flag is set on the first of four control
                    // components that is present. When a component is absent, GetComponent returns
                    // null, reading esPiezaFija throws, and the next catch tries the next type. If
                    // none is present, nothing is marked.
                    if (fijo == "Y")
                    {
                        try
                        {
                            ControlPieza hh = objeto.GetComponent<ControlPieza>();
                            hh.esPiezaFija = true;
                        }
                        catch
                        {
                            try
                            {
                                ControlPiezaPfuente hh = objeto.GetComponent<ControlPiezaPfuente>();
                                hh.esPiezaFija = true;
                            }
                            catch
                            {
                                try
                                {
                                    ControlFijo hh = objeto.GetComponent<ControlFijo>();
                                    hh.esPiezaFija = true;
                                }
                                catch
                                {
                                    try
                                    {
                                        ControlPiezaCubetaB hh = objeto.GetComponent<ControlPiezaCubetaB>();
                                        hh.esPiezaFija = true;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                        }

                    }
                    // Any other code is a color digit, so fijo 3 becomes tag color3. That tag
                    // makes the piece visible to the color searches in CreateSaveGameObject and
                    // doBorradoPiezas.
                    if (fijo != "Y" && fijo != "N")
                    {
                        objeto.tag = "color" + fijo;
                    }
                }
                j++;
            }

        }
    }

    /// <summary>
    /// Lays a solution record in full. It works like doProcesoPiezas but does not count basins, and
    /// it reads fijo directly, so a record whose fijo list is shorter than pieza throws here.
    /// </summary>
    public void doProcesoSolucion()
    {
        for (int i = 0; i < save.pieza.Count; i++)
        {
            piezaCargada = save.pieza[i];
            posx = save.positionx[i];
            posy = save.positiony[i];
            posz = save.positionz[i];

            fijo = save.fijo[i];

            int j = 0;
            foreach (GameObject g in prefabPiezas)
            {

                if (piezaCargada.Contains(prefabPiezas[j].name))
                {
                    prefabPieza1 = g;
                    objeto = Instantiate(prefabPieza1, new Vector3(posx, posy, posz), Quaternion.identity);
                    if (fijo == "Y")
                    {
                        try
                        {
                            ControlPieza hh = objeto.GetComponent<ControlPieza>();
                            hh.esPiezaFija = true;
                        }
                        catch
                        {
                            try
                            {
                                ControlPiezaPfuente hh = objeto.GetComponent<ControlPiezaPfuente>();
                                hh.esPiezaFija = true;
                            }
                            catch
                            {
                                try
                                {
                                    ControlFijo hh = objeto.GetComponent<ControlFijo>();
                                    hh.esPiezaFija = true;
                                }
                                catch
                                {
                                    try
                                    {
                                        ControlPiezaCubetaB hh = objeto.GetComponent<ControlPiezaCubetaB>();
                                        hh.esPiezaFija = true;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                        }

                    }
                    // Only codes 1 to 6 set a tag. N and Y leave the prefab's own tag in place.
                    if (fijo == "1")
                    {
                        objeto.tag = "color1";
                    }
                    if (fijo == "2")
                    {
                        objeto.tag = "color2";
                    }
                    if (fijo == "3")
                    {
                        objeto.tag = "color3";
                    }
                    if (fijo == "4")
                    {
                        objeto.tag = "color4";
                    }
                    if (fijo == "5")
                    {
                        objeto.tag = "color5";
                    }
                    if (fijo == "6")
                    {
                        objeto.tag = "color6";
                    }
                }
                j++;
            }

        }
    }

    /// <summary>
    /// Chooses the next hint color. Colors 1 to 6 are tried in order, skipping any already shown,
    /// and the first one with a solution piece still missing from the board is chosen. procesoColor
    /// is left set to that color for doProcesoPiezas1.
    /// </summary>
    public void doProcesoPistas()
    {
        // The flags are cleared on every call, so only this call's chosen color is marked.
        mostrarFound = false;
        mostrarColor1 = false;
        mostrarColor2 = false;
        mostrarColor3 = false;
        mostrarColor4 = false;
        mostrarColor5 = false;
        mostrarColor6 = false;

        // Example: color 1 was shown earlier, color 2 is complete on the board, and color 3 is
        // missing a piece. The result is procesoColor 3, mostrarColor3 true, and contadorColores
        // one higher.
        if (!mostradoColor1)
        {
            procesoColor = "1";
            doProcesoColor();
            if (mostrarColor)
            {
                mostrarColor1 = true;
                mostrarFound = true;
                contadorColores++;
            }
        }
        if (mostrarFound == false && !mostradoColor2)
        {
            procesoColor = "2";
            doProcesoColor();
            if (mostrarColor)
            {
                mostrarColor2 = true;
                mostrarFound = true;
                contadorColores++;
            }
        }
        if (mostrarFound == false && !mostradoColor3)
        {
            procesoColor = "3";
            doProcesoColor();
            if (mostrarColor)
            {
                mostrarColor3 = true;
                mostrarFound = true;
                contadorColores++;
            }
        }
        if (mostrarFound == false && !mostradoColor4)
        {
            procesoColor = "4";
            doProcesoColor();
            if (mostrarColor)
            {
                mostrarColor4 = true;
                mostrarFound = true;
                contadorColores++;
            }
        }
        if (mostrarFound == false && !mostradoColor5)
        {
            procesoColor = "5";
            doProcesoColor();
            if (mostrarColor)
            {
                mostrarColor5 = true;
                mostrarFound = true;
                contadorColores++;
            }
        }
        if (mostrarFound == false && !mostradoColor6)
        {
            procesoColor = "6";
            doProcesoColor();
            if (mostrarColor)
            {
                mostrarColor6 = true;
                mostrarFound = true;
                contadorColores++;
            }
        }

        // Once the hints given reach the basin count (for example, the third hint when
        // contadorFuentes is 3), the solution button is disabled and drawn with the same dim
        // colors that doDesactivarBotones uses.
        if (contadorColores >= contadorFuentes)
        {
            solutionButton.GetComponent<Button>().interactable = false;
            lightBulb.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            botonNumSol.GetComponent<Image>().color = new Color32(85, 163, 112, 255);
            numSol.color = new Color(0.5f, 0.5f, 0.5f);
        }

    }

    /// <summary>
    /// Sets mostrarColor when some entry of the color in procesoColor has no matching piece on the
    /// board. posy is not read, because doBuscarPieza compares only x and z.
    /// </summary>
    public void doProcesoColor()
    {
        mostrarColor = false;

        for (int i = 0; i < save.pieza.Count; i++)
        {
            piezaCargada = save.pieza[i];
            posx = save.positionx[i];
            posz = save.positionz[i];
            fijo = save.fijo[i];

            if (fijo == procesoColor)
            {
                doBuscarPieza();
                if (!encontrada)
                {
                    mostrarColor = true;
                    // Setting i above the list length ends the loop at the first missing piece.
                    i = 1000;
                }
            }
        }

    }

    /// <summary>
    /// Searches the first 25 slots of the MoveLinea array for procesoColor. A slot matches when its
    /// object's name equals piezaCargada and its x and z equal posx and posz exactly as floats.
    /// Null slots are skipped, and each of the six arrays must have at least 25 slots.
    /// </summary>
    public void doBuscarPieza()
    {
        encontrada = false;
        for (int i = 0; i < 25; i++)
        {
            // A procesoColor outside 1 to 6 leaves pieza holding its previous value.
            if (procesoColor == "1")
            {
                pieza = MoveLinea.piezas1[i];
            }
            if (procesoColor == "2")
            {
                pieza = MoveLinea.piezas2[i];
            }
            if (procesoColor == "3")
            {
                pieza = MoveLinea.piezas3[i];
            }
            if (procesoColor == "4")
            {
                pieza = MoveLinea.piezas4[i];
            }
            if (procesoColor == "5")
            {
                pieza = MoveLinea.piezas5[i];
            }
            if (procesoColor == "6")
            {
                pieza = MoveLinea.piezas6[i];
            }

            if (pieza != null)
            {
                if (piezaCargada == pieza.name)
                {
                    if (posx == pieza.transform.position.x)
                    {
                        if (posz == pieza.transform.position.z)
                        {
                            encontrada = true;

                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Lays hint pieces for the color in procesoColor only, choosing a helper for each entry by
    /// substring of its name. A name that contains several of the substrings runs every matching
    /// helper.
    /// </summary>
    public void doProcesoPiezas1()
    {
        for (int i = 0; i < save.pieza.Count; i++)
        {
            piezaCargada = save.pieza[i];
            posx = save.positionx[i];
            posy = save.positiony[i];
            posz = save.positionz[i];

            fijo = save.fijo[i];
            if (fijo == procesoColor)
            {
                // Example: an entry whose name contains Curva3t, with fijo 2, calls doCurva, which
                // spawns prefabCurvac2 rotated 180 degrees.
                if (piezaCargada.Contains("Recta1t"))
                {

                    doRecta1();
                }
                if (piezaCargada.Contains("Recta2t"))
                {
                    doRecta2();
                }
                if (piezaCargada.Contains("Curva"))
                {
                    doCurva();
                }
                if (piezaCargada.Contains("Recta6t"))
                {
                    doRecta6();
                }
                if (piezaCargada.Contains("Recta5t"))
                {
                    doRecta5();
                }
            }
        }

        // Marks the color as shown so doProcesoPistas skips it when choosing the next hint.
        if (procesoColor == "1")
        {
            mostradoColor1 = true;
        }
        if (procesoColor == "2")
        {
            mostradoColor2 = true;
        }
        if (procesoColor == "3")
        {
            mostradoColor3 = true;
        }
        if (procesoColor == "4")
        {
            mostradoColor4 = true;
        }
        if (procesoColor == "5")
        {
            mostradoColor5 = true;
        }
        if (procesoColor == "6")
        {
            mostradoColor6 = true;
        }
    }

    /// <summary>
    /// Spawns the straight hint prefab for the entry's color, rotated 90 degrees about y. The color
    /// tag lets doBorradoPiezas and CreateSaveGameObject find it.
    /// </summary>
    public void doRecta1()
    {
        if (fijo == "1")
        {
            objeto = Instantiate(prefabRectac1, new Vector3(posx, posy, posz), Quaternion.Euler(0, 90, 0));
            objeto.tag = "color1";
        }
        if (fijo == "2")
        {
            objeto = Instantiate(prefabRectac2, new Vector3(posx, posy, posz), Quaternion.Euler(0, 90, 0));
            objeto.tag = "color2";
        }
        if (fijo == "3")
        {
            objeto = Instantiate(prefabRectac3, new Vector3(posx, posy, posz), Quaternion.Euler(0, 90, 0));
            objeto.tag = "color3";
        }
        if (fijo == "4")
        {
            objeto = Instantiate(prefabRectac4, new Vector3(posx, posy, posz), Quaternion.Euler(0, 90, 0));
            objeto.tag = "color4";
        }
        if (fijo == "5")
        {
            objeto = Instantiate(prefabRectac5, new Vector3(posx, posy, posz), Quaternion.Euler(0, 90, 0));
            objeto.tag = "color5";
        }
        if (fijo == "6")
        {
            objeto = Instantiate(prefabRectac6, new Vector3(posx, posy, posz), Quaternion.Euler(0, 90, 0));
            objeto.tag = "color6";
        }
    }

    /// <summary>
    /// Same as doRecta1, but with no rotation.
    /// </summary>
    public void doRecta2()
    {
        if (fijo == "1")
        {
            objeto = Instantiate(prefabRectac1, new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
            objeto.tag = "color1";
        }
        if (fijo == "2")
        {
            objeto = Instantiate(prefabRectac2, new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
            objeto.tag = "color2";
        }
        if (fijo == "3")
        {
            objeto = Instantiate(prefabRectac3, new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
            objeto.tag = "color3";
        }
        if (fijo == "4")
        {
            objeto = Instantiate(prefabRectac4, new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
            objeto.tag = "color4";
        }
        if (fijo == "5")
        {
            objeto = Instantiate(prefabRectac5, new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
            objeto.tag = "color5";
        }
        if (fijo == "6")
        {
            objeto = Instantiate(prefabRectac6, new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
            objeto.tag = "color6";
        }


    }

    /// <summary>
    /// Rotates the curve according to its name: Curva1t by 0, Curva2t by 90, Curva3t by 180 and
    /// Curva4t by -90 degrees about y. Any other Curva name keeps 0.
    /// </summary>
    public void doCurva()
    {
        float orientacion = 0;

        if (piezaCargada.Contains("Curva1t"))
        {
            orientacion = 0;
        }
        if (piezaCargada.Contains("Curva2t"))
        {
            orientacion = 90;
        }
        if (piezaCargada.Contains("Curva3t"))
        {
            orientacion = 180;
        }
        if (piezaCargada.Contains("Curva4t"))
        {
            orientacion = -90;
        }
        
        if (fijo == "1")
        {
            objeto = Instantiate(prefabCurvac1, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color1";
        }
        if (fijo == "2")
        {
            objeto = Instantiate(prefabCurvac2, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color2";
        }
        if (fijo == "3")
        {

            objeto = Instantiate(prefabCurvac3, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color3";
        }
        if (fijo == "4")
        {
            objeto = Instantiate(prefabCurvac4, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color4";
        }
        if (fijo == "5")
        {
            objeto = Instantiate(prefabCurvac5, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color5";
        }
        if (fijo == "6")
        {
            objeto = Instantiate(prefabCurvac6, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color6";
        }
    }

    /// <summary>
    /// Uses the Circulo3c prefabs, rotated according to the name's suffix: _1 by -90, _2 by 0, _3
    /// by 90 and _4 by -180 degrees about y.
    /// </summary>
    public void doRecta6()
    {
        float orientacion = 0;

        if (piezaCargada.Contains("Recta6t_1"))
        {
            orientacion = -90;
        }

        if (piezaCargada.Contains("Recta6t_2"))
        {
            orientacion = 0;
        }

        if (piezaCargada.Contains("Recta6t_3"))
        {
            orientacion = 90;
        }

        if (piezaCargada.Contains("Recta6t_4"))
        {
            orientacion = -180;
        }

        if (fijo == "1")
        {
            objeto = Instantiate(prefabCirculo3c1, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color1";
        }
        if (fijo == "2")
        {
            objeto = Instantiate(prefabCirculo3c2, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color2";
        }
        if (fijo == "3")
        {
            objeto = Instantiate(prefabCirculo3c3, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color3";
        }
        if (fijo == "4")
        {
            objeto = Instantiate(prefabCirculo3c4, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color4";
        }
        if (fijo == "5")
        {
            objeto = Instantiate(prefabCirculo3c5, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color5";
        }
        if (fijo == "6")
        {
            objeto = Instantiate(prefabCirculo3c6, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color6";
        }
    }

    /// <summary>
    /// Uses the same prefabs and suffix angles as doRecta6, for names that contain Recta5t.
    /// </summary>
    public void doRecta5()
    {
        float orientacion = 0;

        if (piezaCargada.Contains("Recta5t_1"))
        {
            orientacion = -90;
        }

        if (piezaCargada.Contains("Recta5t_2"))
        {
            orientacion = 0;
        }

        if (piezaCargada.Contains("Recta5t_3"))
        {
            orientacion = 90;
        }

        if (piezaCargada.Contains("Recta5t_4"))
        {
            orientacion = -180;
        }

        if (fijo == "1")
        {
            objeto = Instantiate(prefabCirculo3c1, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color1";
        }
        if (fijo == "2")
        {
            objeto = Instantiate(prefabCirculo3c2, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color2";
        }
        if (fijo == "3")
        {
            objeto = Instantiate(prefabCirculo3c3, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color3";
        }
        if (fijo == "4")
        {
            objeto = Instantiate(prefabCirculo3c4, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color4";
        }
        if (fijo == "5")
        {
            objeto = Instantiate(prefabCirculo3c5, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color5";
        }
        if (fijo == "6")
        {
            objeto = Instantiate(prefabCirculo3c6, new Vector3(posx, posy, posz), Quaternion.Euler(0, orientacion, 0));
            objeto.tag = "color6";
        }
    }

    /// <summary>
    /// Copies the board into a new Save: first every Pieza-tagged object with fijo Y or N, then the
    /// objects tagged color1 to color6 with fijo set to that digit. It stores world positions and
    /// object names. An instance's name keeps the (Clone) suffix Instantiate adds, and the
    /// prefab-name Contains match still works with it.
    /// </summary>
    private Save CreateSaveGameObject()
    {
        respawns = GameObject.FindGameObjectsWithTag("Pieza");
        Save save = new Save();
        int indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);
            // Defaults to N. The chain below reads esPiezaFija from the first of four control
            // components that is present; a missing component throws and passes control to the
            // next catch.
            string fijo1 = "N";
            try
            {
                ControlPieza hh = r.GetComponent<ControlPieza>();
                if (hh.esPiezaFija)
                {
                    fijo1 = "Y";
                }
            }
            catch
            {
                try
                {
                    ControlPiezaPfuente hh = r.GetComponent<ControlPiezaPfuente>();
                    if (hh.esPiezaFija)
                    {
                        fijo1 = "Y";
                    }
                }
                catch
                {
                    try
                    {
                        ControlFijo hh = r.GetComponent<ControlFijo>();
                        if (hh.esPiezaFija)
                        {
                            fijo1 = "Y";
                        }
                    }
                    catch
                    {
                        try
                        {
                            ControlPiezaCubetaB hh = r.GetComponent<ControlPiezaCubetaB>();
                            if (hh.esPiezaFija)
                            {
                                fijo1 = "Y";
                            }
                        }
                        catch
                        {
                        }
                    }
                }

            }

            save.fijo.Add(fijo1);

            indice++;
        }

        // level is set to the current level, but none of the loaders here read it.
        save.level = ControladorJuego.nivelActual;

        // Color pieces are appended after the Pieza entries, so each record lists Pieza entries
        // first, then color1 through color6.
        respawns = GameObject.FindGameObjectsWithTag("color1");
        indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);

            save.fijo.Add("1");

            indice++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color2");
        indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);

            save.fijo.Add("2");

            indice++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color3");
        indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);

            save.fijo.Add("3");

            indice++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color4");
        indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);

            save.fijo.Add("4");

            indice++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color5");
        indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);

            save.fijo.Add("5");

            indice++;
        }

        respawns = GameObject.FindGameObjectsWithTag("color6");
        indice = 0;
        foreach (GameObject r in respawns)
        {
            save.pieza.Add(r.transform.name);
            save.positionx.Add(r.transform.position.x);
            save.positiony.Add(r.transform.position.y);
            save.positionz.Add(r.transform.position.z);

            save.fijo.Add("6");

            indice++;
        }

        return save;
    }

    /// <summary>
    /// Resets the level flags and the HUD, removes the hint pieces and then the level's own pieces,
    /// and reloads. Destroy takes effect at the end of the frame, so the old objects and the
    /// reloaded ones exist together until then.
    /// </summary>
    public void doRestartLevel()
    {
        audioManager.PlaySound(click);
        audioManager.StopSound(SonidoFuente);
        cajaComplete.SetActive(false);
        ControladorJuego.piezasMovibles = true;
        ControladorJuego.numFuentes = 0;
        ControladorJuego.stopLevel = false;
        ControladorJuego.misionComplete = false;
        ControladorJuego.levelComplete = false;
        ControladorJuego.primeraVez = false;
        solutionButton.SetActive(true);
        botonNumSol.SetActive(true);
        NextButton.SetActive(false);

        doActivarBotones();
        // Hint pieces carry color tags rather than Pieza, so they need this separate pass.
        doBorradoPiezas();
        // The level's own pieces are laid again from its file, and its basins counted again.
        respawns = GameObject.FindGameObjectsWithTag("Pieza");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
        contadorFuentes = 0;
        doCargarEscena();
    }

    public void doRecuperarSoluciones()
    {
        // A missing key gives 6 credits.
        numSoluciones = PlayerPrefs.GetInt("NumSoluciones", 6);
        textNumSombra.text = "" + numSoluciones;
        textNumS.text = "" + numSoluciones;
    }

    /// <summary>
    /// Locks the pieces, then opens the confirm box if credits remain, or the no-more box when
    /// there are none. Setting the Animator bool completeOff to false plays the box in.
    /// </summary>
    public void showSolution()
    {

        audioManager.PlaySound(click);
        ControladorJuego.piezasMovibles = false;
        solucionadoAntes = 0;

        if (solucionadoAntes == 0)
        {
            if (numSoluciones > 0)
            {
                solutionOff.SetBool("completeOff", false);
                cajaSolution.SetActive(true);
            }
            else
            {
                noMoreOff.SetBool("completeOff", false);
                cajaNoMore.SetActive(true);
            }
        }
        else
        {
            ControladorJuego.numFuentes = 0;
            tipoSolucion = 1;
            doSolucionLevel();
            tipoSolucion = 0;
        }

    }

    /// <summary>
    /// Plays the confirm box out by setting completeOff to true, and hands control back without
    /// spending a credit.
    /// </summary>
    public void cancelSolution()
    {
        audioManager.PlaySound(click);
        solutionOff.SetBool("completeOff", true);
        cajaSolution.SetActive(false);
        ControladorJuego.piezasMovibles = true;
        doActivarBotones();
    }

    /// <summary>
    /// Closes the box and spends a credit through doSolucionLevel. The pieces stay locked from
    /// showSolution until doSolucionLevel finishes.
    /// </summary>
    public void okSolution()
    {
        audioManager.PlaySound(click);
        solutionOff.SetBool("completeOff", true);
        cajaSolution.SetActive(false);
        doSolucionLevel();
    }

    /// <summary>
    /// Adds 4 credits and stores them, so 0 becomes 4, then refreshes both labels to match.
    /// </summary>
    public void okBuy()
    {
        audioManager.PlaySound(click);
        noMoreOff.SetBool("completeOff", true);
        cajaNoMore.SetActive(false);
        numSoluciones = numSoluciones + 4;
        PlayerPrefs.SetInt("NumSoluciones", numSoluciones);
        textNumSombra.text = "" + numSoluciones;
        textNumS.text = "" + numSoluciones;
        ControladorJuego.piezasMovibles = true;
        doActivarBotones();
    }

    /// <summary>
    /// Closes the no-more box without changing the credit count, then unlocks pieces and buttons.
    /// </summary>
    public void cancelBuy()
    {
        audioManager.PlaySound(click);
        noMoreOff.SetBool("completeOff", true);
        cajaNoMore.SetActive(false);
        ControladorJuego.piezasMovibles = true;
        doActivarBotones();
    }

    /// <summary>
    /// Spends one credit, stores the new count, and lays one hint color. tipoSolucion is 1 only
    /// while doCargarSolucion runs, so every loader it reaches takes the hint branch and later
    /// loads go back to full layouts. If the loader throws, tipoSolucion stays 1 and the pieces
    /// stay locked.
    /// </summary>
    public void doSolucionLevel()
    {
        audioManager.PlaySound(click);
        ControladorJuego.piezasMovibles = false;

        // There is no lower bound here. showSolution opens this path only when credits are above
        // 0.
        numSoluciones--;
        PlayerPrefs.SetInt("NumSoluciones", numSoluciones);
        textNumSombra.text = "" + numSoluciones;
        textNumS.text = "" + numSoluciones;

        tipoSolucion = 1;
        doCargarSolucion();
        tipoSolucion = 0;

        ControladorJuego.piezasMovibles = true;
    }


    /// <summary>
    /// After the level is completed, hides the solution widgets and offers Next except on the
    /// listed levels. For example, level 100 shows no Next button but level 99 does.
    /// </summary>
    public void botonCompleteOff()
    {
        audioManager.PlaySound(click);
        solutionButton.SetActive(false);
        botonNumSol.SetActive(false);

        completeOff.SetBool("completeOff", true);

        MenuButton.GetComponent<Button>().interactable = true;
        if (ControladorJuego.nivelActual != 50 && ControladorJuego.nivelActual != 100 && ControladorJuego.nivelActual != 150 && ControladorJuego.nivelActual != 200 && ControladorJuego.nivelActual != 250 && ControladorJuego.nivelActual != 300 && ControladorJuego.nivelActual != 350 && ControladorJuego.nivelActual != 450 && ControladorJuego.nivelActual != 500)
        {
            NextButton.SetActive(true);
        }

    }

    /// <summary>
    /// Saves the board to a single shared slot, gs0.bytes, in persistentDataPath on Android and iOS
    /// or in a fixed folder elsewhere. Each save replaces the previous one, whatever the level.
    /// </summary>
    public void doSalvarTablero()
    {
        checkSalvar = true;

        Save save = CreateSaveGameObject();

        BinaryFormatter binaryFormatter = new BinaryFormatter();

        string f1; 
        string filePath;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            f1 = "/gs0.bytes";
            filePath = Application.persistentDataPath + f1;
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            string var_ruta = "/users/designer/Desktop/Nuevos/niveles/";
            f1 = "gs0.bytes";
            filePath = var_ruta + f1;
        }
        else
        {
            string var_ruta = "C:/Dev/Unity/waterfall/NUEVOS/niveles/";
            f1 = "gs0.bytes";
            filePath = var_ruta + f1;
        }

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        FileStream fi = File.Create(filePath);
        binaryFormatter.Serialize(fi, save);
        fi.Close();
    }

    /// <summary>
    /// Loads gs0.bytes from the same place doSalvarTablero writes it. There is no existence check:
    /// a missing file throws on open, the catch finds stream still null, and nothing is laid.
    /// </summary>
    public void doCargarTablero()
    {
        checkCargar = true;

        string f1; 
        string filePath;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            f1 = "/gs0.bytes";
            filePath = Application.persistentDataPath + f1;
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            string var_ruta = "/users/designer/Desktop/Nuevos/niveles/";
            f1 = "gs0.bytes";
            filePath = var_ruta + f1;
        }
        else
        {
            string var_ruta = "C:/Dev/Unity/waterfall/NUEVOS/niveles/";
            f1 = "gs0.bytes";
            filePath = var_ruta + f1;
        }

        Stream stream = null;
        try
        {

            stream = new FileStream(filePath, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            save = (Save)bf.Deserialize(stream);

            // Pieces from the slot are added to whatever is already on the board, because nothing
            // is cleared first.
            if (tipoSolucion == 0)
            {
                doProcesoPiezas();
            }
            else
            {
                doProcesoPiezas1();
            }
            stream.Close();
        }
        catch
        {
            if (stream != null) { stream.Close(); }
        }

    }



    /// <summary>
    /// Destroys every object tagged color1 to color6 and leaves Pieza-tagged pieces in place.
    /// </summary>
    public void doBorradoPiezas()
    {

        respawns = GameObject.FindGameObjectsWithTag("color1");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
        respawns = GameObject.FindGameObjectsWithTag("color2");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
        respawns = GameObject.FindGameObjectsWithTag("color3");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
        respawns = GameObject.FindGameObjectsWithTag("color4");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
        respawns = GameObject.FindGameObjectsWithTag("color5");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
        respawns = GameObject.FindGameObjectsWithTag("color6");
        foreach (GameObject t in respawns)
        {
            Destroy(t);
        }
    }

    /// <summary>
    /// Stops the level sounds and sets accesoStore so that Start reloads the level and restarts the
    /// sounds when this scene loads again. It then sets UIManagerSelScript0.callingScene from
    /// parte: 6 or 7 gives 3, 8 gives 4, 9 or 10 gives 5, and anything else gives 2.
    /// </summary>
    public void botonStoreDown()
    {
        audioManager.PlaySound(click);
        audioManager.StopSound(MusicaLevel);
        audioManager.StopSound(Chill);
        audioManager.StopSound(SonidoFuente);
        accesoStore = 1;
        switch (UIManagerSelScript0.parte)
        {
            case 6:
            case 7:
                UIManagerSelScript0.callingScene = 3;
                break;
            case 8:
                UIManagerSelScript0.callingScene = 4;
                break;
            case 9:
            case 10:
                UIManagerSelScript0.callingScene = 5;
                break;
            default:
                UIManagerSelScript0.callingScene = 2;
                break;
        }
        SceneManager.LoadScene("Store");
    }

    /// <summary>
    /// Re-enables the HUD buttons and restores the 0.9 gray tints. doDesactivarBotones undoes each
    /// of these settings with 0.5 tints, and prompts call one to open and the other to close, so
    /// the two must change together.
    /// </summary>
    public void doActivarBotones()
    {
        MenuButton.GetComponent<Button>().interactable = true;
        RewardedButton.GetComponent<Button>().interactable = true;
        SoundButton.GetComponent<Button>().interactable = true;
        MusicButton.GetComponent<Button>().interactable = true;
        RestartButton.GetComponent<Button>().interactable = true;
        barra.color = new Color(0.9f, 0.9f, 0.9f);
        barra1.color = new Color(0.9f, 0.9f, 0.9f);
        solutionButton.GetComponent<Button>().interactable = true;
        lightBulb.GetComponent<Image>().color = new Color(0.9f, 0.9f, 0.9f);
        botonNumSol.GetComponent<Image>().color = new Color32(146, 248, 180, 255);
        numSol.color = new Color(0.9f, 0.9f, 0.9f);
    }

    /// <summary>
    /// Disables the same buttons doActivarBotones enables and dims the same labels and icons to 0.5
    /// gray.
    /// </summary>
    public void doDesactivarBotones()
    {
        MenuButton.GetComponent<Button>().interactable = false;
        RewardedButton.GetComponent<Button>().interactable = false;
        SoundButton.GetComponent<Button>().interactable = false;
        MusicButton.GetComponent<Button>().interactable = false;
        RestartButton.GetComponent<Button>().interactable = false;
        barra.color = new Color(0.5f, 0.5f, 0.5f);
        barra1.color = new Color(0.5f, 0.5f, 0.5f);
        solutionButton.GetComponent<Button>().interactable = false;
        lightBulb.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        botonNumSol.GetComponent<Image>().color = new Color32(85, 163, 112, 255);
        numSol.color = new Color(0.5f, 0.5f, 0.5f);
    }
}
