/*
 * Drags a block with the mouse and then eases it onto the spot marked by a guide plane. A click
 * picks a block only when a sphere probe above it finds nothing in mascara. The pick moves the
 * block to the Ignore Raycast layer and hides the "esferas" markers of its parent's children. Each
 * dragged frame casts a ray from a shifted cursor point and moves a guide plane to the hit tile,
 * lifted over stacked floor, then eases the block's parent after the pointer. On release the block
 * gets its layer back and its parent glides onto the guide plane's spot for 31 frames, the markers
 * return, and clicks are ignored until this settle ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveBloqueDesign2 : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; each release with a held block sets it true and this
    /// class never clears it.
    /// </summary>
    public static bool objetoCambiado = false;
    /// <summary>
    /// Per-instance copy of objetoCambiado, taken at release.
    /// </summary>
    public bool cambiado;
    private bool isMouseDragging;
    /// <summary>
    /// Lerp rate per second for the settle after release; smoothSpeed1 is the rate while dragging.
    /// Each frame the parent covers rate times deltaTime of the remaining gap, so 10.5 at 60 fps
    /// covers about 0.175 of it.
    /// </summary>
    public float smoothSpeed = 10.5f;
    public float smoothSpeed1 = 2.4f;
    private Vector3 offsetValue;

    public LayerMask mask = -1;
    /// <summary>
    /// Screen-pixel shift added to the cursor before the drag ray; with the defaults the ray aims
    /// 20 pixels left of and 20 above the pointer.
    /// </summary>
    public float varx = -20f;
    public float vary = 20f;

    public GameObject getTarget;
    public GameObject esferaCentro;
    public GameObject target1;
    public GameObject esferaGuia;
    public GameObject planoGuia;
    public GameObject planoGuia1;

    /// <summary>
    /// Static lower clamps shared by all instances: minX and minZ bound the pointer hit, minX2 and
    /// minZ2 bound the guide tile. The upper bounds (120 for hit z, 100 for tile x and z) are fixed
    /// in doProcessMove.
    /// </summary>
    public static float minX = -40f, minX2 = -20f;
    public static float minZ = -40f, minZ2 = -20f;

    private Vector3 positionOfScreen;
    private Vector3 hitPosition;
    private Vector3 hitPosition1;
    private Vector3 hitPosition2;
    private Vector3 hitPosition3;
    private Vector3 hitPosition2Old;
    private Vector3 desiredPosition1;


    public bool cogeObjeto;
    public bool test1;
    public bool test2;
    private int giroOld;
    public float distancia;
    public LayerMask mascara;
    public LayerMask mascaraSuelo;
    public LayerMask mascaraSuelo1;
    public LayerMask mascaraSubsuelo;
    private Vector3 vector;
    public bool checkCollision;
    public bool checkCollisionSubsuelo;
    public bool checkCollisionTarget1;
    public bool check1, check2, check3;

    public GameObject esferita;

    public float sphereRadius = 1f;

    /// <summary>
    /// True from a successful click until the first drag frame, which records the pointer-to-block
    /// offset.
    /// </summary>
    private bool faseA;

    /// <summary>
    /// Offset from the pointer hit to the block's carry height, taken on the first drag frame and
    /// added to every later hit.
    /// </summary>
    private float orix;
    private float oriy;
    private float oriz;

    private float variablex;
    private float variablez;

    public float desfase;
    private float desfase_old;
    public float bajaRayo;
    public float subeRayo;

    public float ratonx;
    public float ratonY;

    public float posicionlimiteY;
    public float posicionlimitex1;
    public float posicionlimitex2;

    public float hitx;
    public float hity;
    public float hitz;

    public float hitx2;
    public float hity2;
    public float hitz2;

    public float variax;
    public float variay;
    public float variaz;

    public float posiX;
    public float posiY;
    public float posiZ;

    public float arribay;

    public bool salida;

    public int contadorDown;
    public int contadorUp;
    public int contadorDragging;

    public bool checka1, checka2, checka3, checka4, checka5, checka6;

    public int capa;

    public bool checkSuelo1;

    /// <summary>
    /// While true, clicks are ignored and Update eases the held block onto puntoFinal.
    /// </summary>
    public bool fijarPieza;

    /// <summary>
    /// Release target: guide plane position raised by the same 4.2 that was taken off at pick time.
    /// </summary>
    private Vector3 puntoFinal;
    /// <summary>
    /// Frames since the settle began; reset at each click.
    /// </summary>
    public int contadorFijar;
    public static bool parada;

    private void Start()
    {
        checkSuelo1 = false;
        contadorDown = 0;
        contadorUp = 0;
        contadorDragging = 0;
    }

    void Update()
    {
        // Cleared every frame so they report only the floor lifts found by this frame's
        // doCheckTarget1.
        check1 = check2 = check3 = false;

       
        if (fijarPieza == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                
                contadorFijar = 0;
                RaycastHit hit;
                // Null unless a block on layer bloque was hit and its probe found nothing in
                // mascara.
                getTarget = ReturnClickedObject(out hit);

                if (getTarget != null)
                {
                    contadorDown += 1;
                    
                    faseA = true;
                    cogeObjeto = true;
  
                    isMouseDragging = true;
                    // The guide plane sits 4.2 below the block's parent and the release adds 4.2
                    // back, so a release with no drag frame in between leaves the block in place.
                    planoGuia.transform.position = new Vector3(getTarget.transform.parent.position.x, getTarget.transform.parent.position.y - 4.2f, getTarget.transform.parent.position.z);

                    // Hides the marker spheres of every child of the block's parent while it is
                    // carried.
                    doBloquearCascadasTarget();
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Clearing the flag here, before the drag check at the end of Update, means no
                // drag step runs in the release frame.
                isMouseDragging = false;
                faseA = false;
                contadorUp += 1;

                if (getTarget != null)
                {
                    // Undoes the layer 2 set in ReturnClickedObject, so the block can be hit by
                    // rays and picked again.
                    getTarget.layer = LayerMask.NameToLayer("bloque");
                    puntoFinal = new Vector3(planoGuia.transform.position.x, planoGuia.transform.position.y + 4.2f, planoGuia.transform.position.z);
                    
                    fijarPieza = true;
                    objetoCambiado = true;
                    cambiado = objetoCambiado;
                }
            }
        }

        if (fijarPieza == true)
        {

            if (getTarget != null)
            {
                // Eases toward puntoFinal by smoothSpeed times deltaTime of the remaining gap each
                // frame; the snap on frame 31 closes whatever gap is left.
                getTarget.transform.parent.position = Vector3.Lerp(getTarget.transform.parent.position, puntoFinal, smoothSpeed * Time.deltaTime);
                contadorFijar += 1;

                // From the 16th settle frame on, the markers are shown again every frame; the
                // empty catch keeps an exception there from stopping the settle.
                if (contadorFijar > 15)
                {
                    try
                    {
                        doDesbloquearCascadasTarget();
                    }
                    catch
                    {
                    }
                }
                // Static flag; any instance that is settling a block clears it.
                if (parada == true)
                {
                    parada = false;
                    
                }
                // On frame 31 the parent snaps exactly onto puntoFinal and clicks are accepted
                // again.
                if (contadorFijar > 30)
                {
                    
                    getTarget.transform.parent.position = puntoFinal;
                    fijarPieza = false;
                    
                }
            }
        }

        if (isMouseDragging)
        {
            contadorDragging += 1;
            doProcessMove();
        }
    }

    /// <summary>
    /// Runs once per dragged frame, starting with the click frame itself, because Update calls it
    /// after the mouse-down branch.
    /// </summary>
    public void doProcessMove()
    {

        RaycastHit hit;
        // With the defaults, a cursor at (400, 300) casts through screen point (380, 320).
        Vector2 posicion = new Vector2(Input.mousePosition.x + varx, Input.mousePosition.y + vary);

        Ray ray = Camera.main.ScreenPointToRay(posicion);

        if (Physics.Raycast(ray, out hit))
        {
            checka6 = false;
            // Only hits tagged Map update the tile, the guide planes and the offset. Other hits
            // and misses reuse the last hitx/hity/hitz and ori values and move the parent there at
            // once, without smoothing.
            if (hit.collider.gameObject.tag == "Map")
            {
                checka5 = false;
                esferaGuia.transform.position = hit.point;
                // After a run of frames with no hit, the tile coordinates saved in
                // posiX/posiY/posiZ are put back into variax/variay/variaz.
                if (salida == true)
                {
                    variax = posiX;
                    variay = posiY;
                    variaz = posiZ;
                    salida = false;
                }

                target1 = hit.collider.gameObject;
                hitPosition = hit.point;


                hitx2 = hit.point.x;
                hity2 = hit.point.y;
                hitz2 = hit.point.z;

                // Hit x has only a lower bound, hit z is held to [minZ, 120] and hit y is not
                // clamped. With the defaults, a hit at x -55, z 130 gives hitx -40 and hitz 120.
                if (hit.point.x < minX)
                {
                    hitx = minX;
                }
                else
                {
                    hitx = hit.point.x;
                }

                hity = hit.point.y;

                hitz = hit.point.z;
                if (hit.point.z < minZ)
                {
                    hitz = minZ;
                }
                if (hit.point.z > 120)
                {
                    hitz = 120;
                }

                // The tile position comes from the hit collider's transform, not the hit point, so
                // the guide lands on the tile itself. Its x and z are held to [minX2, 100] and
                // [minZ2, 100]; a tile at x -30 gives variax -20 with the defaults.
                variax = target1.transform.position.x;
                if (target1.transform.position.x < minX2)
                {
                    variax = minX2;
                }
                if (target1.transform.position.x > 100)
                {
                    variax = 100;
                }

                variay = target1.transform.position.y;

                variaz = target1.transform.position.z;
                if (target1.transform.position.z < minZ2)
                {
                    variaz = minZ2;
                }
                if (target1.transform.position.z > 100)
                {
                    variaz = 100;
                }


                // Order matters: doCheckTarget1 may raise variay, and doCheckTarget3 probes at
                // that raised height. checkSuelo1 is reset in between because doCheckTarget3 can
                // only set it true.
                doCheckTarget1();
                checkSuelo1 = false;
                doCheckTarget3();

                capa = hit.collider.gameObject.layer;
                // Off Suelo1, planoGuia follows the tile unless the probe touched mascaraSuelo1,
                // in which case planoGuia1 follows; a hit on Suelo1 moves planoGuia1.
                if (capa != LayerMask.NameToLayer("Suelo1"))
                {
                    checka1 = true;
                    if (checkSuelo1 == false)
                    {

                        checka2 = false;
                        planoGuia.transform.position = new Vector3(variax, variay, variaz);

                        
                    }
                    else
                    {
                        checka2 = true;
                        planoGuia1.transform.position = new Vector3(variax, variay, variaz);
                       
                    }
                }
                else
                {
                    checka1 = false;
                    checka2 = false;
                    planoGuia1.transform.position = new Vector3(variax, variay, variaz);
                }


           
                // First drag frame only: the block is eased toward 35 above planoGuia, and the
                // pointer-to-carry offset is recorded against whichever plane matches the hit
                // layer.
                if (faseA == true)
                {
                    
                   
                    checka4 = true;
                    
                    //Agarra el objeto
                    
                    hitPosition2 = new Vector3(planoGuia.transform.position.x, planoGuia.transform.position.y + 35, planoGuia.transform.position.z);


                    getTarget.transform.parent.position = Vector3.Lerp(getTarget.transform.parent.position, hitPosition2, smoothSpeed1 * Time.deltaTime);
                      
                    
                    if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Suelo1"))
                    {
                        checka3 = true;
                        // Example: a plane at (10, 0, 20) and a hit at (12, 1, 18) give ori (-2,
                        // 34, 2).
                        orix = planoGuia.transform.position.x - hit.point.x;
                        oriy = planoGuia.transform.position.y - hit.point.y + 35;
                        oriz = planoGuia.transform.position.z - hit.point.z;
                    }
                    else
                    {
                        checka3 = false;
                        orix = planoGuia1.transform.position.x - hit.point.x;
                        oriy = planoGuia1.transform.position.y - hit.point.y + 35;
                        oriz = planoGuia1.transform.position.z - hit.point.z;
                    }
                    
                    faseA = false;
                }
                else
                {
                    checka4 = false;

                    // Later frames target the clamped hit plus ori, so with ori (-2, 34, 2) a hit
                    // at (15, 1, 18) gives (13, 35, 20).
                    hitPosition1 = new Vector3((hitx + orix), (hity + oriy), (hitz + oriz));
                    
                    getTarget.transform.parent.position = Vector3.Lerp(getTarget.transform.parent.position, hitPosition1, smoothSpeed1 * Time.deltaTime);
                }
            }
            else
            {
                checka5 = true;

                hitPosition1 = new Vector3((hitx + orix), (hity + oriy), (hitz + oriz));
                // Snaps at once, without lerp, to the last clamped Map hit plus offset.
                getTarget.transform.parent.position = hitPosition1;

            }
        }
        else
        {
            checka6 = true;
            // Saves the tile coordinates only on the first missed frame; salida stays true until a
            // Map hit restores them.
            if (salida == false)
            {

                posiX = variax;
                posiY = variay;
                posiZ = variaz;

            }
            salida = true;
            ratonx = Input.mousePosition.x;
            ratonY = Input.mousePosition.y;

            hitPosition1 = new Vector3((hitx + orix), (hity + oriy), (hitz + oriz));
            // With no hit, the parent is pinned to the last Map-derived target.
            getTarget.transform.parent.position = hitPosition1;
        }



        ratonx = Input.mousePosition.x;
        ratonY = Input.mousePosition.y;

    }


    /// <summary>
    /// Probes a sphere bajaRayo below the last Map hit against mascaraSubsuelo and stores the
    /// result in checkCollisionSubsuelo.
    /// </summary>
    public void doCheckSubsuelo()
    {
        vector = new Vector3(hitPosition.x, hitPosition.y - bajaRayo, hitPosition.z);
        checkCollisionSubsuelo = Physics.CheckSphere(vector, sphereRadius, mascaraSubsuelo);

    }

    /// <summary>
    /// Lifts the guide height over stacked floor pieces. Each sphere overlap with mascaraSuelo at
    /// subeRayo above the current height raises variay by arribay, at most three times, and sets
    /// check1, check2 and check3 in turn. With arribay 4 and two overlaps, variay rises by 8 and
    /// check1 and check2 are true.
    /// </summary>
    public void doCheckTarget1()
    {
        vector = new Vector3(variax, variay + subeRayo, variaz);
        
        checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
        if (checkCollisionTarget1 == true)
        {
            variay = variay + arribay;
            check1 = true;
            vector = new Vector3(variax, variay + subeRayo, variaz);
            checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
            if (checkCollisionTarget1 == true)
            {
                variay = variay + arribay;
                check2 = true;
                vector = new Vector3(variax, variay + subeRayo, variaz);
                checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
                if (checkCollisionTarget1 == true)
                {
                    variay = variay + arribay;
                    check3 = true;
                }
            }
        }
    }

    /// <summary>
    /// Probes the same point, after any lift, against mascaraSuelo1. It only ever sets checkSuelo1
    /// to true and it also overwrites checkCollisionTarget1.
    /// </summary>
    public void doCheckTarget3()
    {
        vector = new Vector3(variax, variay + subeRayo, variaz);
        
        checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo1);
        if (checkCollisionTarget1 == true)
        {
            checkSuelo1 = true;
        }
    }

    /// <summary>
    /// A block is picked only if it is on layer bloque and a sphere at distancia above its position
    /// touches nothing in mascara. The pick moves it to layer 2, Unity's built-in Ignore Raycast
    /// layer, so drag rays pass through it.
    /// </summary>
    GameObject ReturnClickedObject(out RaycastHit hit)
    {
        GameObject target = null;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {

            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("bloque"))
            {

                vector = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y + distancia, hit.collider.gameObject.transform.position.z);
                // esferita marks the probe point in the scene.
                esferita.transform.position = vector;
                checkCollision = Physics.CheckSphere(vector, sphereRadius, mascara);


                if (checkCollision == false)
                {

                    target = hit.collider.gameObject;
                    target.layer = 2;
                }

            }

        }

        return target;


    }

    /// <summary>
    /// Children with no "esferas" child are skipped through the empty catch; esferaCentro ends up
    /// holding the last marker found.
    /// </summary>
    public void doBloquearCascadasTarget()
    {
        foreach (Transform child in getTarget.transform.parent)
        {
            try
            {
                esferaCentro = child.transform.Find("esferas").gameObject;
                esferaCentro.SetActive(false);
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Counterpart of doBloquearCascadasTarget. Update calls it on each settle frame after the
    /// 15th, so the markers are reactivated again and again until the settle ends.
    /// </summary>
    public void doDesbloquearCascadasTarget()
    {
        foreach (Transform child in getTarget.transform.parent)
        {
            try
            {
                esferaCentro = child.transform.Find("esferas").gameObject;
                esferaCentro.SetActive(true);
            }
            catch
            {
            }
        }
    }

}
