/*
 * Drags a block without easing: Update handles press, drag and release itself each frame. A press
 * picks a free block through ReturnClickedObject. Each dragging frame casts a ray from the shifted
 * cursor onto the "Map", lifts the hit tile's position over stacked blocks with doCheckTarget1,
 * moves planoGuia there and sets the block's parent position directly. On release the parent is
 * placed 4.2 above planoGuia, with no settling phase, sound or corner probe.
 */
using UnityEngine;
using UnityEngine.UI;




public class MoveBloqueDesign : MonoBehaviour
{
    public float smoothSpeed = 2.5f;
    public static bool objetoCambiado = false;
    public bool cambiado;
    GameObject getTarget;
    public GameObject target1, esferaGuia, planoGuia;
    bool isMouseDragging;
    Vector3 offsetValue;
    Vector3 positionOfScreen;
    Vector3 hitPosition;
    Vector3 hitPosition1,hitPosition2,hitPosition3,hitPosition2Old,desiredPosition1;
    public bool cogeObjeto, test1, test2;
    private int giroOld;
    public float distancia;
    public LayerMask mask = -1;
    /// <summary>
    /// Used both by ReturnClickedObject's probe above the clicked block and by doCheckTarget1's
    /// lift probe.
    /// </summary>
    public LayerMask mascara;
    public LayerMask mascaraSubsuelo;
    Vector3 vector;
    public bool checkCollision, checkCollisionSubsuelo, checkCollisionTarget1;
    /// <summary>
    /// Per-frame record of the lift steps doCheckTarget1 took: cleared at the top of Update, then
    /// check1, check2 and check3 are set for the first, second and third step.
    /// </summary>
    public bool check1, check2, check3;
    public GameObject esferita;
    private bool faseA;
    private float orix, oriy, oriz;
    private float variablex, variablez;
    public float variax, variay, variaz;
    /// <summary>
    /// Pixel shift applied to the mouse position before each map ray; with the defaults the ray
    /// starts 20 px left of and 20 px above the cursor.
    /// </summary>
    public float varx = -20f;
    public float desfase;
    private float desfase_old;
    public float bajaRayo;
    public float subeRayo;
    public float sphereRadius = 1f;
    public float ratonx, ratonY;
    public float vary = 20f;
    public float posicionlimiteY;
    public float posicionlimitex1;
    public float posicionlimitex2;
    public float hitx, hity, hitz;
    public float posiX, posiY, posiZ;
    public float arribay;
    public bool salida;
  
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {  
        check1 = false;
        check2 = false;
        check3 = false;



        if (Input.GetMouseButtonDown(0))
        {
            getTarget = ReturnClickedObject(out RaycastHit hit1);
            if (getTarget != null)
            {
                faseA = true;
                cogeObjeto = true;
                isMouseDragging = true;
                RaycastHit hit;
                Vector2 mousePos;
                mousePos = new Vector2(Input.mousePosition.x+varx, Input.mousePosition.y+vary);
                Ray ray = Camera.main.ScreenPointToRay(mousePos);
                if (Physics.Raycast(ray, out hit))
                {
                    if ((hit.collider.gameObject.tag == "Map"))
                    {

                        hitPosition = hit.point;
                        esferaGuia.transform.position = hit.point;
                        // Places the parent offset by -10 in x and z and 16 above the hit; when
                        // the drag branch's ray in this same frame also meets the map, its faseA
                        // step replaces this with the position 35 above planoGuia.
                        hitPosition1 = new Vector3(hit.point.x - 10, hit.point.y +16, hit.point.z - 10);
                        hitPosition2 = new Vector3(hit.point.x, hit.point.y + 16, hit.point.z);
                        getTarget.transform.parent.position = hitPosition1;




                    }



                }
            }


        }

        if (Input.GetMouseButtonUp(0))
        {
            isMouseDragging = false;
            faseA = false;
            // Release snaps the parent straight to 4.2 above planoGuia, restores the "bloque"
            // layer so the block can be picked again, and raises the shared objetoCambiado flag.
            if (getTarget != null)
            {
                
                getTarget.layer = LayerMask.NameToLayer("bloque");
                getTarget.transform.parent.position = new Vector3(planoGuia.transform.position.x, planoGuia.transform.position.y+4.2f, planoGuia.transform.position.z);

                objetoCambiado = true;
                cambiado = objetoCambiado;
            }
        }
        if (isMouseDragging)
        {


            RaycastHit hit;
            Vector2 mousePos;
            mousePos = new Vector2(Input.mousePosition.x+varx, Input.mousePosition.y+vary);
            Ray ray = Camera.main.ScreenPointToRay(mousePos);

            if (Physics.Raycast(ray, out hit))
            {


                if (hit.collider.gameObject.tag == "Map")
                {
                    if (salida)
                    {
                        variax = posiX;
                        variay = posiY;
                        variaz = posiZ;
                        salida = false;
                    }
                    target1 = hit.collider.gameObject;
                    hitPosition = hit.point;
                    hity = hit.point.y;
                    // A hit left of x -40 is moved to -30; hitz is held in [-40, 120].
                    if (hit.point.x < -40)
                    {
                        hitx = -30;
                    }
                    else
                    {
                        hitx = hit.point.x;
                    }

                    hitz = hit.point.z;
                    if (hit.point.z < -40)
                    {
                        hitz = -40;
                    }
                    if (hit.point.z > 120)
                    {
                        hitz = 120;
                    }
                  
                    // The cell uses the hit tile's transform position, clamped to [-20, 100] in x
                    // and z, not the hit point.
                    variax = target1.transform.position.x;
                    if (target1.transform.position.x < -20)
                    {
                        variax = -20;
                    }
                    if (target1.transform.position.x > 100)
                    {
                        variax = 100;
                    }
                    variay = target1.transform.position.y;

                    variaz = target1.transform.position.z;
                    if (target1.transform.position.z < -20)
                    {
                        variaz = -20;
                    }
                    if (target1.transform.position.z > 100)
                    {
                        variaz = 100;
                    }
                    doCheckTarget1();
                    // planoGuia follows the cell on every map frame, so a later release uses the
                    // last cell the ray met on the map.
                    planoGuia.transform.position = new Vector3(variax, variay, variaz);
                    ratonx = Input.mousePosition.x;
                    ratonY = Input.mousePosition.y;
                  
                    // On the first map frame the block jumps to 35 above the plane and the offset
                    // from hit to plane is stored; later frames set it to the clamped hit plus
                    // that offset, so it tracks the cursor rigidly. Example: plane (20, 0, 40) and
                    // hit (22, 0, 37) give an offset of (-2, 35, 3).
                    if (faseA)
                    {
                        hitPosition2 = new Vector3(planoGuia.transform.position.x, planoGuia.transform.position.y+35, planoGuia.transform.position.z);
                        getTarget.transform.parent.position = hitPosition2;
                        orix = planoGuia.transform.position.x - hit.point.x;
                        oriy = planoGuia.transform.position.y - hit.point.y + 35;
                        oriz = planoGuia.transform.position.z - hit.point.z;
                        faseA = false;
                    }
                    else
                    {
                        hitPosition1 = new Vector3(hitx + orix, hity + oriy, hitz + oriz);
                        getTarget.transform.parent.position = hitPosition1;
                    }
                }
                else if (!faseA)
                {
                    hitPosition1 = new Vector3(hitx + orix, hity + oriy, hitz + oriz);
                    getTarget.transform.parent.position = hitPosition1;
                }

            }
            else
            {
                // Only the first missed frame saves the cell into posiX, posiY, posiZ; the map
                // branch copies it back when the ray next meets the map.
                if (!salida)
                {
                    posiX = variax;
                    posiY = variay;
                    posiZ = variaz;
                }
                salida = true;
                // Until a frame's ray has met the map (faseA), the offsets are the last drag's: the
                // block stays where the press put it.
                if (!faseA)
                {
                    hitPosition1 = new Vector3(hitx + orix, hity + oriy, hitz + oriz);
                    getTarget.transform.parent.position = hitPosition1;
                }

            }


        }

    }

    /// <summary>
    /// Picks a block on the "bloque" layer only if nothing in mascara lies within sphereRadius of a
    /// point distancia above it; the chosen object goes to layer 2, so the drag rays pass through
    /// it until release.
    /// </summary>
    GameObject ReturnClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("bloque"))
            {
                vector = new Vector3(hit.collider.gameObject.transform.position.x,
                hit.collider.gameObject.transform.position.y+distancia,
                hit.collider.gameObject.transform.position.z);

                esferita.transform.position = vector;
                checkCollision = Physics.CheckSphere(vector, sphereRadius, mascara);
                if (!checkCollision)
                {
                    target = hit.collider.gameObject;
                    target.layer = 2;
                }

            }
        }
        return target;
    }



    /// <summary>
    /// Probes a sphere bajaRayo below the last map hit against mascaraSubsuelo and stores the
    /// result in checkCollisionSubsuelo.
    /// </summary>
    public void doCheckSubsuelo()
    {
        vector = new Vector3(hitPosition.x, hitPosition.y-bajaRayo, hitPosition.z);
        checkCollisionSubsuelo = Physics.CheckSphere(vector, sphereRadius, mascaraSubsuelo);

    }
    /// <summary>
    /// Up to three probes: each overlap at variay + subeRayo raises variay by arribay and sets
    /// check1, check2, check3 in turn. Example: arribay 10 with two occupied levels gives variay
    /// +20 with check1 and check2 true; a third overlap adds a last step without testing above it.
    /// </summary>
    public void doCheckTarget1()
    {

        vector = new Vector3(variax, variay+subeRayo, variaz);
        checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascara);
        if (checkCollisionTarget1)
        {
            variay = variay + arribay;
            check1 = true;
            vector = new Vector3(variax, variay+subeRayo, variaz);
            checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascara);
            if (checkCollisionTarget1)
            {
                variay = variay + arribay;
                check2 = true;
                vector = new Vector3(variax, variay+subeRayo, variaz);
                checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascara);
                if (checkCollisionTarget1)
                {
                    variay = variay + arribay;
                    check3 = true;
                }

            }
        }

    }
}
