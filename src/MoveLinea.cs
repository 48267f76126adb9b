/*
 * Draws a coloured path across a grid while the left mouse button is held: pressing on a circle or
 * on an already placed piece starts a drag, each new object the pointer ray reaches adds or
 * adjusts track pieces, and releasing ends it. Update sends button down, drag and button up to
 * doProcess1, doProcessMove and doEnd, and all three rely on ReturnClickedObject, which raycasts
 * from the pointer and writes the hit's colour, position and kind into shared fields that the
 * other methods read. Pieces live in six static 25-slot arrays, one per colour, indexed by
 * indPieza; doInstanciar fills a slot, doBorrar and doBorrarResto destroy slots, and doCorregirOld
 * and doCorregirOld2 swap the piece in the previous cell for a start, curve or straight once the
 * next step is known. The col array keeps colours in order of last use so doRestartLine can remove
 * the newest line first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Start, doEnd, doProcessMove and ReturnClickedObject use planoGuia, circuloGuia, the materials
/// and the fourteen prefabs directly, so all of them need to be assigned in the Inspector.
/// </summary>
public class MoveLinea : MonoBehaviour
{
    /// <summary>
    /// doComprobarPieza sets it before each replacement; it is false only when the slot already
    /// holds a copy of the prefab named in prefab.
    /// </summary>
    public bool cambiar = true; //si ponemos el false no cambiamos las piezas al mover
    public string tname;
    public int tlayer;
    public string ttag;
    /// <summary>
    /// Result of the last ReturnClickedObject call, null when the ray hit nothing; doBloque reads
    /// its parent's tag and position.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// Set when ReturnClickedObject has classified the hit; if it stays false, the last branch
    /// there treats the hit as a tipotarget 4 object.
    /// </summary>
    public bool encontrado = false;
    public GameObject getTarget; //objeto con el que interactuamos en este caso getTarget es el circulo de la columna proceso 1	
    public GameObject getTargetOld; //objeto con el que interactuamos en este caso getTargetOld es ultima casilla donde se puso pieza 
    public GameObject getTargetOld2; //objeto con el que interactuamos en este caso getTargetOld2 es la penukltima casilla donde colocamos pieza
    public GameObject targetTest;
    public float posx; //posición en Xdel target = getTarget
    /// <summary>
    /// Every branch of ReturnClickedObject that sets a position sets this to 3.95, so all pieces
    /// are created at that height whatever the hit object's own y.
    /// </summary>
    public float posy; //posición Y donde va a salir la linea
    public float posz; //posición Z del target = getTarget
    /// <summary>
    /// Filled by doCheckExisteOld2 from the piece in slot indPieza-1, the cell before the one being
    /// corrected, and read by doCorregirOld2 to choose between curve and straight.
    /// </summary>
    public float poldx; //posición del getTargetOld2
    public float poldz; //posición del getTargetOld2
    public float posx_old; // posición X de getTargetOld
    public float posz_old; // posición Z de getTargetOld
    public float posx_old2; // posición X de getTargetOld2
    public float posz_old2; // posición Z de getTargetOld2
    /// <summary>
    /// Also 2 for the esferacentro object; 4 is set for Suelo1 hits and for hits on any layer not
    /// otherwise handled. No new piece is added on a 2 or 4 target.
    /// </summary>
    public int tipotarget; //tipos: getTarget 1=circulo, 2=bloque, 3=cespedcubo, tipotarget_old=colocamosEnOtraColumna
    public int tipotarget_old; //tipos: getTargetOld 1=circulo, 2=bloque, 3=cespedcubo
    public int tipotarget_old2; //tipos: getTargetOld2 1=circulo, 2=bloque, 3=cespedcubo, tipotarget_old=colocamosEnOtraColumna
    /// <summary>
    /// Layer "circulo" gives 0 and "circulo1" gives 1; it picks the Recta6j* or Recta5t* start
    /// prefabs.
    /// </summary>
    public int tipocirculo; //tipos: getTarget 0=circulo normal, 1=círculo especial (el del centro o esquina)
    public bool isMouseDragging;
    public string prefab;
    /// <summary>
    /// The 5t and 6j sets are start pieces placed on the circle, numbered by step direction: 1
    /// smaller x, 2 larger z, 3 larger x, 4 smaller z. Recta1j and Recta2j are the straights for x
    /// and z steps, and Curva1h to Curva4h are the corners doCorregirOld2 picks.
    /// </summary>
    public GameObject prefabRecta5t1;
    public GameObject prefabRecta5t2;
    public GameObject prefabRecta5t3;
    public GameObject prefabRecta5t4;
    public GameObject prefabRecta6j1;
    public GameObject prefabRecta6j2;
    public GameObject prefabRecta6j3;
    public GameObject prefabRecta6j4;
    public GameObject prefabRecta1j;
    public GameObject prefabRecta2j;
    public GameObject prefabCurva1h;
    public GameObject prefabCurva2h;
    public GameObject prefabCurva3h;
    public GameObject prefabCurva4h;

    /// <summary>
    /// Static, so every MoveLinea instance reads and writes the same arrays. Slot 0 holds the start
    /// piece on the circle and later slots follow the path in order; a destroyed piece compares
    /// equal to null from the end of its frame, which the null tests rely on.
    /// </summary>
    public static GameObject[] piezas1 = new GameObject[25];
    public static GameObject[] piezas2 = new GameObject[25];
    public static GameObject[] piezas3 = new GameObject[25];
    public static GameObject[] piezas4 = new GameObject[25];
    public static GameObject[] piezas5 = new GameObject[25];
    public static GameObject[] piezas6 = new GameObject[25];

    public GameObject objeto;
    public GameObject objeto1;
    public GameObject objeto2;
    public GameObject pieza_old;
    /// <summary>
    /// True for Suelo1 and unclassified hits; doProcessMove turns it into cambio = 1.
    /// </summary>
    public bool suelo1;
    public int proceso; //0-no esta tocando nada. 1-ha seleccionado uno de los circulos (comienza la linea)
    //2-ha selecionado el botón y está moviendo el dedo
    public int[] col = new int[7];
    /// <summary>
    /// Slot used by doInstanciar, doBorrar, doComprobarPieza and doCheckOld. It is 0 while leaving
    /// a circle, grows by one per new cell and is moved back by doCheckPieza when the line is cut.
    /// </summary>
    public int indPieza;
    /// <summary>
    /// Absolute step from the previous to the current cell, set in doColocarPieza and also read by
    /// doCorregirOld and doCorregirOld2 to tell a z step from an x step.
    /// </summary>
    private float difPosx;
    private float difPosz;
    /// <summary>
    /// Signed offset from the cell before the previous one (poldx, poldz) to the current cell;
    /// doCorregirOld2 uses its sign to pick the curve.
    /// </summary>
    private float difPosx3;
    private float difPosz3;
    /// <summary>
    /// Active colour, 1 to 6, taken from the hit's tag or its parent's tag; it selects which piezas
    /// array every helper works on, and doProcessMove may set it to 9 to force a stop.
    /// </summary>
    public int color;
    /// <summary>
    /// Colour of the last accepted step; any other color on a new target ends the drag.
    /// </summary>
    public int color_old;
    /// <summary>
    /// First slot doBorrarResto destroys, set by doCheckPieza.
    /// </summary>
    private int index;
    /// <summary>
    /// 1 only during the doCheckPieza call in doEnd, which lets a release on slot 0 clear the whole
    /// line.
    /// </summary>
    private int modo;
    public GameObject esfera1;
    /// <summary>
    /// Set by doCheckOld when the piece at indPieza is a start piece.
    /// </summary>
    private bool existeOld;
    /// <summary>
    /// planoGuia is moved under each circle, cell and piece hit but shown only for circles;
    /// circuloGuia follows the pointer during a drag and takes the active colour's material.
    /// </summary>
    public GameObject planoGuia;
    public GameObject circuloGuia;
    /// <summary>
    /// mat1 to mat6 match color 1 to 6 for circuloGuia.
    /// </summary>
    public Material mat1;
    public Material mat2;
    public Material mat3;
    public Material mat4;
    public Material mat5;
    public Material mat6;
    /// <summary>
    /// Set by doCheckExisteOld2 when slot indPieza-1 holds a piece; cleared at the end of
    /// doCorregirOld2.
    /// </summary>
    private bool existeOld2;
    /// <summary>
    /// Set to 1 after the drag reaches a suelo1 hit; on the next new object doProcessMove turns
    /// color into 9, which no longer equals color_old, so the drag stops there.
    /// </summary>
    public int cambio;
    public float speed = 2.0f;

    public float distance_to_screen = 220f; //distancia a la pantalla a la que se coloca el círculo guía
    private string click = "Click"; //nombre del audio que da el feedback al mover las piezas
    /// <summary>
    /// Taken from AudioManager.instance in Start; doRestartLine plays the click through it.
    /// </summary>
    private AudioManager audioManager;    

    /// <summary>
    /// Resets the counters and hides the guide plane; circuloGuia is first shown by doProcessMove.
    /// </summary>
    void Start()
    {
        audioManager = AudioManager.instance;

        proceso = 0;
        indPieza = 0;
        modo = 0;
        planoGuia.SetActive(false);
    }

    void Update()
    {
        HandleMouseSwipe();
    }

    /// <summary>
    /// The three checks run in order in the same frame, so a press and release in one frame runs
    /// doProcess1 then doEnd, and doProcessMove is skipped because doEnd has cleared
    /// isMouseDragging. Nothing is handled while ControladorJuego.piezasMovibles is false.
    /// </summary>
    void HandleMouseSwipe() //con este if se permite el movimiento del círculo y así podremos añadir las piezas
    {
        if (ControladorJuego.piezasMovibles)
        {
            if (Input.GetMouseButtonDown(0)) //al presionar el click izquierdo se activa la función doProcess1
            {
                doProcess1();
            }
            if (Input.GetMouseButtonUp(0)) //al soltar el click izquierdo se activa la función doEnd
            {
                doEnd();
            }
            if (isMouseDragging) //al mantener pulsado el click izquierdo se activará la función doProcessMove
            {
                doProcessMove();
            }
        }
    }

    /// <summary>
    /// Begins a drag. The history fields are zeroed first so the new press is never compared with
    /// the last drag; then the ray decides: a circle or a placed piece starts dragging, and any
    /// other hit is only stored as the previous target. On a piece, doCheckPieza first cuts the
    /// line back to it, so drawing continues from there.
    /// </summary>
    public void doProcess1()
    {
        proceso = 1;
        getTargetOld = null;
        getTargetOld2 = null;

        posx = 0;
        posz = 0;
        posx_old = 0;
        posz_old = 0;
        posx_old2 = 0;
        posz_old2 = 0;
        tipotarget = 0;
        tipotarget_old = 0;
        color_old = 0;

        // hit itself is not read; the method works from the fields ReturnClickedObject fills.
        RaycastHit hit;
        getTarget = ReturnClickedObject(out hit);

        // A miss leaves getTarget null and skips everything below, so color, the guide material
        // and col keep their last values.
        if (getTarget != null)
        {
            // indPieza 0 is the start slot; for a piece, doCheckPieza below moves it to that
            // piece's slot.
            indPieza = 0;
            cambio = 0;

            if (tipotarget == 2)
            {
                doCheckPieza();
                isMouseDragging = true;
            }

            if (tipotarget == 1)
            {
                isMouseDragging = true;
            }

            // The press target becomes the first previous cell, which doProcessMove compares with
            // to detect the first step.
            getTargetOld = getTarget;
            getTargetOld2 = null;
            posx_old = posx;
            posz_old = posz;

            posx_old2 = 0;
            posz_old2 = 0;

            tipotarget_old = tipotarget;


            // col keeps the colours in order of most recent use, with col[0] the newest, and
            // doRestartLine reads it. Moving from the last slot down, each entry before the new
            // colour's own slot (every entry when it is not there yet) is copied one place to the
            // right, and then the new colour goes at the front. For example, [2,1,0,...] with
            // colour 3 becomes [3,2,1,...], and [3,2,1,...] with colour 2 becomes [2,3,1,...].
            // Starting at i=5 writes col[6], which is why the array has 7 slots.
            if (color != color_old)
            {
                // color_old was zeroed at the top of this method, so this block runs for every
                // press whose color is nonzero. sitio is -1 when the colour is not yet in col,
                // which lets every entry shift.
                int sitio = System.Array.IndexOf(col, color);
                for (int i = 5; i > -1; i--)
                {
                    if (col[i] != color && (sitio < 0 || i < sitio))
                    {
                        col[i + 1] = col[i];
                    }
                }
                col[0] = color;
            }

            // A color outside 1 to 6 leaves the guide circle with its previous material.
            if (color == 1)
            {
                circuloGuia.GetComponent<Renderer>().material = mat1;
            }
            if (color == 2)
            {
                circuloGuia.GetComponent<Renderer>().material = mat2;
            }
            if (color == 3)
            {
                circuloGuia.GetComponent<Renderer>().material = mat3;
            }
            if (color == 4)
            {
                circuloGuia.GetComponent<Renderer>().material = mat4;
            }
            if (color == 5)
            {
                circuloGuia.GetComponent<Renderer>().material = mat5;
            }
            if (color == 6)
            {
                circuloGuia.GetComponent<Renderer>().material = mat6;
            }

            // Seeds the colour comparison that doProcessMove and doEnd use.
            color_old = color;

        }

    }

    /// <summary>
    /// Runs on release. Hides both guides and, when the last target was a piece of the unchanged
    /// colour, cuts the line there through doCheckPieza with modo 1 for that single call.
    /// </summary>
    public void doEnd()
    {
        isMouseDragging = false;
        planoGuia.SetActive(false);
        circuloGuia.SetActive(false);

        // No new ray is cast here, so tipotarget and color are those of the last raycast made
        // during the drag.
        if (tipotarget == 2 && color_old == color)
        {
            // With modo 1 a release on slot 0 gives index 0, so doBorrarResto removes every piece
            // of the colour; on any other slot only the pieces after it go.
            modo = 1;
            doCheckPieza();
            modo = 0;
        }

    }

    /// <summary>
    /// Runs every frame while dragging. Moves the guide circle to the pointer, casts a ray and,
    /// only when the hit object differs from the previous one, either trims back to an own piece,
    /// places pieces, or stops the drag on another colour.
    /// </summary>
    public void doProcessMove()
    {
        // Using distance_to_screen as z puts the guide that many units in front of the camera,
        // under the pointer.
        Vector3 vec3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance_to_screen));
        circuloGuia.transform.position = new Vector3(vec3.x, vec3.y, vec3.z);
        circuloGuia.SetActive(true);
        proceso = 2;
        RaycastHit hit;
        getTarget = ReturnClickedObject(out hit);

        // Comparing objects means staying over one collider does nothing; the position test below
        // also skips a different object at the same x and z.
        if (getTarget != null && getTarget != getTargetOld)
        {
            // Forcing color to 9 makes the colour test below fail, so the step after a suelo1 hit
            // ends the drag instead of placing.
            if (cambio == 1)
            {
                color = 9;
                cambio = 0;
            }

            // A hit on another colour's circle or piece has changed color in ReturnClickedObject
            // and lands in the else branch; cells and Suelo1 hits keep color.
            if (color == color_old)
            {
                if (posx != posx_old || posz != posz_old)
                {
                    // Moving back onto an own piece trims the line to that piece instead of adding
                    // to it.
                    if (tipotarget == 2)
                    {
                        doCheckPieza();
                    }
                    else
                    {
                        if (isMouseDragging)
                        {
                            doColocarPieza();
                        }
                    }

                    // Shifts the history by one: the old previous cell becomes the one before it,
                    // and the current hit becomes the previous cell for the next step. This also
                    // runs when doColocarPieza refused the step, in which case isMouseDragging is
                    // already false.
                    getTargetOld2 = getTargetOld;

                    posx_old2 = posx_old;
                    posz_old2 = posz_old;
                    tipotarget_old2 = tipotarget_old;

                    getTargetOld = getTarget;

                    posx_old = posx;
                    posz_old = posz;
                    tipotarget_old = tipotarget;

                    color_old = color;

                    if (suelo1 == true)
                    {
                        cambio = 1;
                    }
                }

            }
            else
            {
                // Stops placing and hides the guide half a second later. color_old is left as it
                // was, so doEnd's colour test fails and nothing is cut on release.
                isMouseDragging = false;
                Invoke("endCirculo", 0.5f);
            }
        }
    }

    /// <summary>
    /// Called through Invoke from doProcessMove, so the guide stays visible briefly after a drag is
    /// stopped.
    /// </summary>
    public void endCirculo()
    {
        circuloGuia.SetActive(false);
    }

    /// <summary>
    /// Handles one step from (posx_old, posz_old) to (posx, posz). A z step and an x step follow
    /// the same plan: if the previous cell is the circle, put the start piece there facing the
    /// step; otherwise fix the piece in the previous cell; then, unless the target is a piece or a
    /// tipotarget 4 hit, add a straight in the new cell one slot further on.
    /// </summary>
    public void doColocarPieza()
    {
        difPosx = Mathf.Abs(posx_old - posx);
        difPosz = Mathf.Abs(posz_old - posz);

        // Both axes changing by more than 0.2 is a diagonal step, which ends the drag.
        if (difPosz > 0.2f && difPosx > 0.2f)
        {
            isMouseDragging = false;
        }

        // A step over 25 units on either axis also ends the drag; for example x going from 10 to
        // 40 places nothing.
        if (difPosz > 25f || difPosx > 25f)
        {
            isMouseDragging = false;
        }

        if (isMouseDragging)
        {
            // At most one of the two axis blocks runs, since a step over 0.2 on both axes has
            // already cleared isMouseDragging.
            if (difPosz > 0.2f)
            {
                // Leaving the circle: the start piece goes into slot 0 at the circle's position,
                // with its prefab picked by direction and by tipocirculo.
                if (tipotarget_old == 1)
                {
                    indPieza = 0;

                    if (posz > posz_old)
                    {

                        if (tipocirculo == 0)
                            doInstanciar(prefabRecta6j2, posx_old, posy, posz_old);


                        else
                            doInstanciar(prefabRecta5t2, posx_old, posy, posz_old);

                    }


                    if (posz < posz_old)
                    {

                        if (tipocirculo == 0)
                            doInstanciar(prefabRecta6j4, posx_old, posy, posz_old);


                        else
                            doInstanciar(prefabRecta5t4, posx_old, posy, posz_old);
                    }

                }
                else
                {
                    // The previous cell is a path cell: if its slot still holds a start piece, it
                    // is replaced by one facing the new step.
                    doCheckOld();

                    if (existeOld)
                    {
                        doCorregirOld();
                    }

                    //borramos la pieza anterior y ponemos una nueva si procede
                    if (tipotarget != 2)
                    {
                        doCheckExisteOld2(); //confirmamos si existe en el array de piezas
                        if (existeOld2)
                        {
                            doCorregirOld2(); //corregimos la pieza anterior al puesto actual
                        }
                    }
                }

                // si el destino no es un bloque pones una nueva si actual
                if (tipotarget != 2 && tipotarget != 4)
                {
                    // The new cell's piece goes one slot after the previous cell's, so slot order
                    // follows the path; just after leaving the circle, slot 0 is the start piece
                    // and this is slot 1.
                    indPieza = indPieza + 1;
                    // Recta2j is the straight for z steps; doCorregirOld2 may swap it for a curve
                    // once the following step is known.
                    doInstanciar(prefabRecta2j, posx, posy, posz);
                }

            }

            // Same plan for an x step, with the *3 and *1 start variants and the Recta1j straight.
            if (difPosx > 0.2f)
            {
                if (tipotarget_old == 1)
                {
                    indPieza = 0;

                    if (posx > posx_old)
                    {

                        if (tipocirculo == 0)
                            doInstanciar(prefabRecta6j3, posx_old, posy, posz_old);


                        else
                            doInstanciar(prefabRecta5t3, posx_old, posy, posz_old);
                    }

                    if (posx < posx_old)
                    {
                        if (tipocirculo == 0)
                            doInstanciar(prefabRecta6j1, posx_old, posy, posz_old);


                        else
                            doInstanciar(prefabRecta5t1, posx_old, posy, posz_old);
                    }

                }
                else
                {
                    doCheckOld();
                    if (existeOld)
                    {
                        doCorregirOld();
                    }
                    // Unlike the z branch, this runs even when the target is a piece.
                    doCheckExisteOld2();
                    if (existeOld2)
                    {
                        doCorregirOld2();
                    }
                }

                if (tipotarget != 2 && tipotarget != 4)
                {
                    indPieza = indPieza + 1;
                    doInstanciar(prefabRecta1j, posx, posy, posz);
                }

            }

        }

    }

    /// <summary>
    /// Refreshes difPosx and difPosz from the current and previous cell without acting on them;
    /// doColocarPieza computes the same values itself.
    /// </summary>
    public void doCheckMovimiento()
    {
        difPosx = Mathf.Abs(posx_old - posx);
        difPosz = Mathf.Abs(posz_old - posz);
    }

    /// <summary>
    /// Checks whether the piece at indPieza of the active colour is a start piece, by testing
    /// whether its name contains "Recta6t" for tipocirculo 0 or "Recta5t" otherwise. It expects the
    /// slot to hold a live piece, since the name is read directly.
    /// </summary>
    public void doCheckOld()
    {
        existeOld = false;

        if (color == 1)
        {
            if (tipocirculo == 0)
            {
                if (piezas1[indPieza].name.Contains("Recta6t"))
                {
                    existeOld = true;
                }
            }
            else
            {
                if (piezas1[indPieza].name.Contains("Recta5t"))
                {
                    existeOld = true;
                }
            }
        }

        if (color == 2)
        {
            if (tipocirculo == 0)
            {
                if (piezas2[indPieza].name.Contains("Recta6t"))
                {
                    existeOld = true;
                }
            }
            else
            {
                if (piezas2[indPieza].name.Contains("Recta5t"))
                {
                    existeOld = true;
                }
            }
        }

        if (color == 3)
        {
            if (tipocirculo == 0)
            {
                if (piezas3[indPieza].name.Contains("Recta6t"))
                {
                    existeOld = true;
                }
            }
            else
            {
                if (piezas3[indPieza].name.Contains("Recta5t"))
                {
                    existeOld = true;
                }
            }
        }

        if (color == 4)
        {
            if (tipocirculo == 0)
            {
                if (piezas4[indPieza].name.Contains("Recta6t"))
                {
                    existeOld = true;
                }
            }
            else
            {
                if (piezas4[indPieza].name.Contains("Recta5t"))
                {
                    existeOld = true;
                }
            }
        }

        if (color == 5)
        {
            if (tipocirculo == 0)
            {
                if (piezas5[indPieza].name.Contains("Recta6t"))
                {
                    existeOld = true;
                }
            }
            else
            {
                if (piezas5[indPieza].name.Contains("Recta5t"))
                {
                    existeOld = true;
                }
            }
        }

        if (color == 6)
        {
            if (tipocirculo == 0)
            {
                if (piezas6[indPieza].name.Contains("Recta6t"))
                {
                    existeOld = true;
                }
            }
            else
            {
                if (piezas6[indPieza].name.Contains("Recta5t"))
                {
                    existeOld = true;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the piece at slot indPieza, in the previous cell, with the start prefab facing the
    /// current step: larger z gives *2, smaller z *4, larger x *3, smaller x *1, from the Recta6j
    /// or Recta5t family according to tipocirculo.
    /// </summary>
    public void doCorregirOld()
    {

        // difPosz and difPosx come from doColocarPieza, which only calls this when exactly one of
        // them exceeds 0.2.
        if (difPosz > 0.2f)
        {
            if (posz_old < posz)
            {

                doBorrar(indPieza);

                if (tipocirculo == 0)
                    doInstanciar(prefabRecta6j2, posx_old, posy, posz_old);


                else
                    doInstanciar(prefabRecta5t2, posx_old, posy, posz_old);
            }
            else
            {
                doBorrar(indPieza);

                if (tipocirculo == 0)
                    doInstanciar(prefabRecta6j4, posx_old, posy, posz_old);


                else
                    doInstanciar(prefabRecta5t4, posx_old, posy, posz_old);
            }
        }

        if (difPosx > 0.2f)
        {
            if (posx_old < posx)
            {
                doBorrar(indPieza);

                if (tipocirculo == 0)
                    doInstanciar(prefabRecta6j3, posx_old, posy, posz_old);


                else
                    doInstanciar(prefabRecta5t3, posx_old, posy, posz_old);
            }

            else
            {
                doBorrar(indPieza);

                if (tipocirculo == 0)
                    doInstanciar(prefabRecta6j1, posx_old, posy, posz_old);


                else
                    doInstanciar(prefabRecta5t1, posx_old, posy, posz_old);
            }
        }

        existeOld = false;

    }

    /// <summary>
    /// Looks one slot back from indPieza in the active colour's array; if a piece is there it
    /// becomes pieza_old and its x and z go to poldx and poldz. At indPieza 0 nothing changes, and
    /// existeOld2 is not set false here, so an earlier true stays until doCorregirOld2 clears it.
    /// </summary>
    public void doCheckExisteOld2()
    {

        if (indPieza >= 1)
        {
            if (color == 1 && piezas1[indPieza - 1] != null)
            {
                existeOld2 = true;
                pieza_old = piezas1[indPieza - 1];
            }
            if (color == 2 && piezas2[indPieza - 1] != null)
            {
                existeOld2 = true;
                pieza_old = piezas2[indPieza - 1];
            }
            if (color == 3 && piezas3[indPieza - 1] != null)
            {
                existeOld2 = true;
                pieza_old = piezas3[indPieza - 1];
            }
            if (color == 4 && piezas4[indPieza - 1] != null)
            {
                existeOld2 = true;
                pieza_old = piezas4[indPieza - 1];
            }
            if (color == 5 && piezas5[indPieza - 1] != null)
            {
                existeOld2 = true;
                pieza_old = piezas5[indPieza - 1];
            }
            if (color == 6 && piezas6[indPieza - 1] != null)
            {
                existeOld2 = true;
                pieza_old = piezas6[indPieza - 1];
            }
            // When that slot is empty for the active colour, pieza_old keeps its earlier value and
            // the position is read from it.
            poldx = pieza_old.transform.position.x;
            poldz = pieza_old.transform.position.z;
        }
    }

    /// <summary>
    /// Replaces the piece in the previous cell (slot indPieza, at posx_old and posz_old) with a
    /// curve or straight chosen from where the path came from (poldx, poldz) and where it goes now
    /// (posx, posz). Each candidate goes through doComprobarPieza first, so a slot already holding
    /// a copy of that prefab is left alone.
    /// </summary>
    public void doCorregirOld2()
    {
        //solo crea las piezas que hay que cambiar
        difPosx3 = poldx - posx;
        difPosz3 = poldz - posz;

        // z step: difPosx3 compares the earlier cell with the new one on x. Example with cells at
        // z 0, 1, 2, all at x 0: difPosx3 is 0, so the first test picks Curva1h (poldz 0 is not
        // above posz 2), and the third test then replaces that curve with Recta2j, because the
        // slot now holds a curve copy. The result is a straight.
        if (difPosz > 0.2f)
        {
            if (difPosx3 < 0.2f)
            {
                if (poldz > posz)
                {
                    prefab = prefabCurva4h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva4h, posx_old, posy, posz_old);
                    }
                }

                else
                {
                    prefab = prefabCurva1h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva1h, posx_old, posy, posz_old);
                    }
                }

            }

            if (difPosx3 > 0.2f)
            {
                if (poldz > posz)
                {
                    prefab = prefabCurva3h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva3h, posx_old, posy, posz_old);
                    }
                }

                else
                {
                    prefab = prefabCurva2h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva2h, posx_old, posy, posz_old);
                    }
                }

            }

            if (difPosx3 > -0.2f && difPosx3 < 0.2f)
            {
                prefab = prefabRecta2j.name;
                doComprobarPieza();
                if (cambiar)
                {
                    doBorrar(indPieza);
                    doInstanciar(prefabRecta2j, posx_old, posy, posz_old);
                }
            }

        }

        // x step: difPosz3 compares the earlier cell with the new one on z. Example: earlier
        // (0,0), previous (0,1), new (1,1): difPosz3 is -1, so the first test applies and, poldx 0
        // not being above posx 1, Curva3h replaces the straight; neither later test applies.
        if (difPosx > 0.2f)
        {

            if (difPosz3 < 0.2f)
            {
                if (poldx > posx)
                {
                    prefab = prefabCurva4h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva4h, posx_old, posy, posz_old);
                    }
                }

                else
                {
                    prefab = prefabCurva3h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva3h, posx_old, posy, posz_old);
                    }
                }

            }

            if (difPosz3 > 0.2f)
            {

                if (poldx > posx)
                {
                    prefab = prefabCurva1h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva1h, posx_old, posy, posz_old);
                    }
                }

                else
                {
                    prefab = prefabCurva2h.name;
                    doComprobarPieza();
                    if (cambiar)
                    {
                        doBorrar(indPieza);
                        doInstanciar(prefabCurva2h, posx_old, posy, posz_old);
                    }
                }

            }

            if (difPosz3 > -0.2f && difPosz3 < 0.2f)
            {
                prefab = prefabRecta1j.name;
                doComprobarPieza();
                if (cambiar)
                {
                    doBorrar(indPieza);
                    doInstanciar(prefabRecta1j, posx_old, posy, posz_old);
                }
            }

        }

        existeOld2 = false;

    }

    /// <summary>
    /// Undoes the most recently used colour: plays the click, destroys every piece in that colour's
    /// array, then shifts col one place left. Example: col [3,2,1,0,0,0,0] removes colour 3 and
    /// leaves [2,1,0,0,0,0,0], so the next call removes colour 2. col[6] is not changed by the
    /// shift, so its value also ends up in col[5].
    /// </summary>
    public void doRestartLine()
    {
        audioManager.PlaySound(click);
        int c1 = col[0];
        for (int i = 0; i < 25; i++)
        {
            if (c1 == 1 && piezas1[i] != null)
            {
                objeto = piezas1[i];
                Destroy(piezas1[i]);
            }
            if (c1 == 2 && piezas2[i] != null)
            {
                objeto = piezas2[i];
                Destroy(piezas2[i]);
            }
            if (c1 == 3 && piezas3[i] != null)
            {
                objeto = piezas3[i];
                Destroy(piezas3[i]);
            }
            if (c1 == 4 && piezas4[i] != null)
            {
                objeto = piezas4[i];
                Destroy(piezas4[i]);
            }
            if (c1 == 5 && piezas5[i] != null)
            {
                objeto = piezas5[i];
                Destroy(piezas5[i]);
            }
            if (c1 == 6 && piezas6[i] != null)
            {
                objeto = piezas6[i];
                Destroy(piezas6[i]);
            }
        }

        for (int i = 0; i < 6; i++)
        {
            col[i] = col[i + 1];
        }
    }

    /// <summary>
    /// Looks in the active colour's array for a piece whose x and z equal posx and posz exactly. On
    /// a match it sets index to the first slot to delete, calls doBorrarResto and points indPieza
    /// at the matched slot, so the next placement continues after it. Example: a match in slot 3
    /// with modo 0 gives index 4, destroying slots 4 to 24, and indPieza 3. If several slots match,
    /// the last one decides indPieza.
    /// </summary>
    public void doCheckPieza()
    {
        for (int i = 0; i < 25; i++)
        {
            if (color == 1 && piezas1[i] != null)
            {
                if (piezas1[i].transform.position.x == posx)
                {
                    if (piezas1[i].transform.position.z == posz)
                    {
                        if (modo == 1)
                        {
                            // In modo 1 a match in slot 0 gives index 0, so the start piece is
                            // destroyed as well.
                            if (i != 0)
                            {
                                index = i + 1;
                            }
                            else
                            {
                                index = i;
                            }
                        }
                        else
                        {
                            index = i + 1;
                        }
                        doBorrarResto();
                        indPieza = i;
                    }
                }
            }
            if (color == 2 && piezas2[i] != null)
            {
                if (piezas2[i].transform.position.x == posx)
                {
                    if (piezas2[i].transform.position.z == posz)
                    {
                        if (modo == 1)
                        {
                            if (i != 0)
                            {
                                index = i + 1;
                            }
                            else
                            {
                                index = i;
                            }
                        }
                        else
                        {
                            index = i + 1;
                        }
                        doBorrarResto();
                        indPieza = i;
                    }
                }
            }
            if (color == 3 && piezas3[i] != null)
            {
                if (piezas3[i].transform.position.x == posx)
                {
                    if (piezas3[i].transform.position.z == posz)
                    {
                        if (modo == 1)
                        {
                            if (i != 0)
                            {
                                index = i + 1;
                            }
                            else
                            {
                                index = i;
                            }
                        }
                        else
                        {
                            index = i + 1;
                        }
                        doBorrarResto();
                        indPieza = i;
                    }
                }
            }
            if (color == 4 && piezas4[i] != null)
            {
                if (piezas4[i].transform.position.x == posx)
                {
                    if (piezas4[i].transform.position.z == posz)
                    {
                        if (modo == 1)
                        {
                            if (i != 0)
                            {
                                index = i + 1;
                            }
                            else
                            {
                                index = i;
                            }
                        }
                        else
                        {
                            index = i + 1;
                        }
                        doBorrarResto();
                        indPieza = i;
                    }
                }
            }
            if (color == 5 && piezas5[i] != null)
            {
                if (piezas5[i].transform.position.x == posx)
                {
                    if (piezas5[i].transform.position.z == posz)
                    {
                        if (modo == 1)
                        {
                            if (i != 0)
                            {
                                index = i + 1;
                            }
                            else
                            {
                                index = i;
                            }
                        }
                        else
                        {
                            index = i + 1;
                        }
                        doBorrarResto();
                        indPieza = i;
                    }
                }
            }
            if (color == 6 && piezas6[i] != null)
            {
                if (piezas6[i].transform.position.x == posx)
                {
                    if (piezas6[i].transform.position.z == posz)
                    {
                        if (modo == 1)
                        {
                            if (i != 0)
                            {
                                index = i + 1;
                            }
                            else
                            {
                                index = i;
                            }
                        }
                        else
                        {
                            index = i + 1;
                        }
                        doBorrarResto();
                        indPieza = i;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Destroys slots index to 24 of the active colour, then rebuilds the previous-cell history
    /// from what is left: slot index-2 becomes getTargetOld and slot index-3 getTargetOld2, with
    /// their x and z. Example: index 5 restores slots 3 and 2; index 2 restores only slot 0.
    /// </summary>
    public void doBorrarResto()
    {
        for (int i = index; i < 25; i++)
        {
            if (color == 1 && piezas1[i] != null)
            {
                objeto = piezas1[i];
                Destroy(piezas1[i]);
            }
            if (color == 2 && piezas2[i] != null)
            {
                objeto = piezas2[i];
                Destroy(piezas2[i]);
            }
            if (color == 3 && piezas3[i] != null)
            {
                objeto = piezas3[i];
                Destroy(piezas3[i]);
            }
            if (color == 4 && piezas4[i] != null)
            {
                objeto = piezas4[i];
                Destroy(piezas4[i]);
            }
            if (color == 5 && piezas5[i] != null)
            {
                objeto = piezas5[i];
                Destroy(piezas5[i]);
            }
            if (color == 6 && piezas6[i] != null)
            {
                objeto = piezas6[i];
                Destroy(piezas6[i]);
            }
        }

        // Cleared first, so an index of 0 or 1 leaves no previous cell.
        getTargetOld = null;
        posx_old = 0;
        posz_old = 0;
        getTargetOld2 = null;
        posx_old2 = 0;
        posz_old2 = 0;

        // Inside this test index - 2 is at least 0; the second reference needs index of 3 or more.
        if (index > 1)
        {
            if (color == 1)
            {
                if (index - 2 >= 0)
                {
                    getTargetOld = piezas1[index - 2];
                    posx_old = piezas1[index - 2].transform.position.x;
                    posz_old = piezas1[index - 2].transform.position.z;
                }
                if (index - 3 >= 0)
                {
                    getTargetOld2 = piezas1[index - 3];
                    posx_old2 = piezas1[index - 3].transform.position.x;
                    posz_old2 = piezas1[index - 3].transform.position.z;
                }
            }
            if (color == 2)
            {
                if (index - 2 >= 0)
                {
                    getTargetOld = piezas2[index - 2];
                    posx_old = piezas2[index - 2].transform.position.x;
                    posz_old = piezas2[index - 2].transform.position.z;
                }
                if (index - 3 >= 0)
                {
                    getTargetOld2 = piezas2[index - 3];
                    posx_old2 = piezas2[index - 3].transform.position.x;
                    posz_old2 = piezas2[index - 3].transform.position.z;
                }
            }
            if (color == 3)
            {
                if (index - 2 >= 0)
                {
                    getTargetOld = piezas3[index - 2];
                    posx_old = piezas3[index - 2].transform.position.x;
                    posz_old = piezas3[index - 2].transform.position.z;
                }
                if (index - 3 >= 0)
                {
                    getTargetOld2 = piezas3[index - 3];
                    posx_old2 = piezas3[index - 3].transform.position.x;
                    posz_old2 = piezas3[index - 3].transform.position.z;
                }
            }
            if (color == 4)
            {
                if (index - 2 >= 0)
                {
                    getTargetOld = piezas4[index - 2];
                    posx_old = piezas4[index - 2].transform.position.x;
                    posz_old = piezas4[index - 2].transform.position.z;
                }
                if (index - 3 >= 0)
                {
                    getTargetOld2 = piezas4[index - 3];
                    posx_old2 = piezas4[index - 3].transform.position.x;
                    posz_old2 = piezas4[index - 3].transform.position.z;
                }
            }
            if (color == 5)
            {
                if (index - 2 >= 0)
                {
                    getTargetOld = piezas5[index - 2];
                    posx_old = piezas5[index - 2].transform.position.x;
                    posz_old = piezas5[index - 2].transform.position.z;
                }
                if (index - 3 >= 0)
                {
                    getTargetOld2 = piezas5[index - 3];
                    posx_old2 = piezas5[index - 3].transform.position.x;
                    posz_old2 = piezas5[index - 3].transform.position.z;
                }
            }
            if (color == 6)
            {
                if (index - 2 >= 0)
                {
                    getTargetOld = piezas6[index - 2];
                    posx_old = piezas6[index - 2].transform.position.x;
                    posz_old = piezas6[index - 2].transform.position.z;
                }
                if (index - 3 >= 0)
                {
                    getTargetOld2 = piezas6[index - 3];
                    posx_old2 = piezas6[index - 3].transform.position.x;
                    posz_old2 = piezas6[index - 3].transform.position.z;
                }
            }
        }

    }

    /// <summary>
    /// Creates bloque at (px, py, pz) with no rotation in slot indPieza of the active colour and
    /// tags it color1 to color6, the tags doBloque reads from a hit's parent. Any object already in
    /// the slot is overwritten, not destroyed, so callers that replace a piece call doBorrar first.
    /// With color outside 1 to 6, such as 9, nothing is created.
    /// </summary>
    public void doInstanciar(GameObject bloque, float px, float py, float pz)
    {
        if (color == 1)
        {
            piezas1[indPieza] = Instantiate(bloque, new Vector3(px, py, pz), Quaternion.identity);
            piezas1[indPieza].tag = "color1";
        }

        if (color == 2)
        {
            piezas2[indPieza] = Instantiate(bloque, new Vector3(px, py, pz), Quaternion.identity);
            piezas2[indPieza].tag = "color2";
        }

        if (color == 3)
        {
            piezas3[indPieza] = Instantiate(bloque, new Vector3(px, py, pz), Quaternion.identity);
            piezas3[indPieza].tag = "color3";
        }

        if (color == 4)
        {
            piezas4[indPieza] = Instantiate(bloque, new Vector3(px, py, pz), Quaternion.identity);
            piezas4[indPieza].tag = "color4";
        }

        if (color == 5)
        {
            piezas5[indPieza] = Instantiate(bloque, new Vector3(px, py, pz), Quaternion.identity);
            piezas5[indPieza].tag = "color5";
        }

        if (color == 6)
        {
            piezas6[indPieza] = Instantiate(bloque, new Vector3(px, py, pz), Quaternion.identity);
            piezas6[indPieza].tag = "color6";
        }
    }

    /// <summary>
    /// Sets cambiar to false when slot indPieza of the active colour holds an object whose name
    /// contains prefab; Unity names an instantiated copy after its prefab with "(Clone)" appended,
    /// so this detects a piece made from that prefab. Only the active colour's slot is read, and it
    /// must hold a piece.
    /// </summary>
    public void doComprobarPieza()
    {
        cambiar = true;
        if (color == 1 && piezas1[indPieza].name.Contains(prefab))
        {
            cambiar = false;
        }

        if (color == 2 && piezas2[indPieza].name.Contains(prefab))
        {
            cambiar = false;
        }

        if (color == 3 && piezas3[indPieza].name.Contains(prefab))
        {
            cambiar = false;
        }

        if (color == 4 && piezas4[indPieza].name.Contains(prefab))
        {
            cambiar = false;
        }

        if (color == 5 && piezas5[indPieza].name.Contains(prefab))
        {
            cambiar = false;
        }

        if (color == 6 && piezas6[indPieza].name.Contains(prefab))
        {
            cambiar = false;
        }

    }
    /// <summary>
    /// Destroys the piece in slot indice of the active colour; the slot keeps its reference, and
    /// Destroy takes effect at the end of the frame.
    /// </summary>
    public void doBorrar(int indice)
    {
        if (color == 1)
        {
            objeto2 = piezas1[indice];
        }
        if (color == 2)
        {
            objeto2 = piezas2[indice];
        }
        if (color == 3)
        {
            objeto2 = piezas3[indice];
        }
        if (color == 4)
        {
            objeto2 = piezas4[indice];
        }
        if (color == 5)
        {
            objeto2 = piezas5[indice];
        }
        if (color == 6)
        {
            objeto2 = piezas6[indice];
        }
        Destroy(objeto2);
    }

    /// <summary>
    /// Casts a ray from the camera through the pointer and classifies the first collider hit,
    /// writing color, the position, tipotarget, tipocirculo and suelo1 as side effects and
    /// returning the hit object, or null on a miss. Layers "circulo" and "circulo1" give a circle
    /// (1), "bloque" and the esferacentro object give a piece through doBloque (2), other "Suelo"
    /// objects a cell (3), and "Suelo1" or any other layer 4 with suelo1 set.
    /// </summary>
    private GameObject ReturnClickedObject(out RaycastHit hit)
    {
        // A miss therefore returns null and leaves color, positions and tipotarget from the
        // previous hit.
        encontrado = false;
        suelo1 = false;
        target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            targetTest = hit.collider.gameObject;
            tname = hit.collider.gameObject.name;
            tlayer = hit.collider.gameObject.layer;
            ttag = hit.collider.gameObject.tag;

            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("circulo") || hit.collider.gameObject.layer == LayerMask.NameToLayer("circulo1"))
            {
                target = hit.collider.gameObject;

                if (target.tag == "color1")
                {
                    color = 1;
                }
                if (target.tag == "color2")
                {
                    color = 2;
                }
                if (target.tag == "color3")
                {
                    color = 3;
                }
                if (target.tag == "color4")
                {
                    color = 4;
                }
                if (target.tag == "color5")
                {
                    color = 5;
                }
                if (target.tag == "color6")
                {
                    color = 6;
                }

                posx = target.transform.position.x;
                posy = 3.95f;
                posz = target.transform.position.z;
                tipotarget = 1;
                // Only circle hits show the guide plane; the cell and piece branches move it
                // without showing it.
                planoGuia.transform.position = new Vector3(posx, -0.2f, posz);
                planoGuia.SetActive(true);
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("circulo"))
                {
                    tipocirculo = 0;
                }
                else
                {
                    tipocirculo = 1;
                }
                encontrado = true;
            }

            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("bloque"))
            {
                target = hit.collider.gameObject;
                doBloque();
            }

            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Suelo"))
            {
                encontrado = true;
                if (hit.collider.gameObject.name == "esferacentro")
                {
                    target = hit.collider.gameObject;
                    doBloque();
                }
                else
                {
                    target = hit.collider.gameObject;
                    posx = target.transform.position.x;
                    posy = 3.95f;
                    posz = target.transform.position.z;
                    tipotarget = 3;
                    // For a cell, the guide plane goes 4.2 units below the collider's parent, so
                    // cells on this layer need a parent.
                    planoGuia.transform.position = new Vector3(target.transform.parent.position.x, target.transform.parent.position.y - 4.2f, target.transform.parent.position.z);
                }


            }

            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Suelo1"))
            {
                target = hit.collider.gameObject;
                posx = target.transform.position.x;
                posy = 3.95f;
                posz = target.transform.position.z;
                suelo1 = true;
                encontrado = true;
                tipotarget = 4;
            }

            // Circle, "bloque", "Suelo" and "Suelo1" hits have all set encontrado by now, so this
            // only catches other layers.
            if (!encontrado)
            {
                target = hit.collider.gameObject;
                posx = target.transform.position.x;
                posy = 3.95f;
                posz = target.transform.position.z;
                suelo1 = true;
                tipotarget = 4;
            }
        }
        return target;
    }

    /// <summary>
    /// Used for placed pieces and the esferacentro object: the colour comes from the parent's tag
    /// and the position from the hit object itself. A parent tag other than color1 to color6 leaves
    /// color unchanged.
    /// </summary>
    public void doBloque()
    {
        if (target.transform.parent.tag == "color1")
        {
            color = 1;
        }
        if (target.transform.parent.tag == "color2")
        {
            color = 2;
        }
        if (target.transform.parent.tag == "color3")
        {
            color = 3;
        }
        if (target.transform.parent.tag == "color4")
        {
            color = 4;
        }
        if (target.transform.parent.tag == "color5")
        {
            color = 5;
        }
        if (target.transform.parent.tag == "color6")
        {
            color = 6;
        }
        posx = target.transform.position.x;
        posy = 3.95f;
        posz = target.transform.position.z;
        tipotarget = 2;
        planoGuia.transform.position = new Vector3(target.transform.parent.position.x, target.transform.parent.position.y - 4.2f, target.transform.parent.position.z);
        encontrado = true;
    }
}
