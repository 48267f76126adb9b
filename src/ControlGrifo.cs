/*
 * Probes the space around this object every frame in Update. The ground probe 5 units below only
 * updates checkCollisionSuelo. Side probes at distancia along -x, +z, +x and -z test mascara. A
 * hit shows that side's agua and schedules the matching doActivarEsfera after espera seconds,
 * which lights the spheres of the other enabled sides. The check flags lock probing onto the side
 * that hit, until a frame finds no hit on any side; that frame hides everything, cancels pending
 * calls and reopens all sides. The marker esferita follows the last probe point.
 */
using UnityEngine;

public class ControlGrifo : MonoBehaviour
{
    /// <summary>
    /// Marker object placed at the probe point each frame.
    /// </summary>
    public GameObject esferita;
    public bool lado1;
    public bool lado2;
    public bool lado3;
    public bool lado4;

    /// <summary>
    /// One radius serves the ground probe and every side probe.
    /// </summary>
    public float sphereRadius;
    public LayerMask mascara;  //layer a detectar
    public LayerMask mascaraSuelo;  //layer a detectar
    public float distancia;
    public float distancia1;
    public bool checkCollisionSuelo;  //para suelo
    /// <summary>
    /// Side probe results persist across frames; a side skipped in a frame keeps its last value for
    /// the reset test.
    /// </summary>
    public bool checkCollision1;
    public bool checkCollision2;
    public bool checkCollision3;
    public bool checkCollision4;
    public bool checkCollision5;
    private Vector3 vector1;
    private Vector3 vector2;
    public GameObject agua1;
    public GameObject agua2;
    public GameObject agua3;
    public GameObject agua4;
    public GameObject esfera1;
    public GameObject esfera2;
    public GameObject esfera3;
    public GameObject esfera4;
    public GameObject bloque;

    /// <summary>
    /// Per-side gates: after a hit on one side, the other three stay false until the reset, so only
    /// that side is probed each frame.
    /// </summary>
    bool check1;
    bool check2;
    bool check3;
    bool check4;
    /// <summary>
    /// Delay in seconds before the spheres of the other sides appear.
    /// </summary>
    public float espera;
    public bool test2;
    public bool test3;

    void Start()
    {
        check1 = true;
        check2 = true;
        check3 = true;
        check4 = true;

    }



    void Update()
    {



        //EN LA POSICION DEL SUELO
        vector1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 5f, gameObject.transform.position.z);

        // Ground probe 5 units below the pivot, against mascaraSuelo; the side probes below run
        // whatever it returns.
        checkCollisionSuelo = Physics.CheckSphere(vector1, sphereRadius, mascaraSuelo);

        if (check1 && lado1)
        {
            vector1 = new Vector3(gameObject.transform.position.x - distancia, gameObject.transform.position.y,
                     gameObject.transform.position.z);
            // The marker is placed here and moved again at the end of Update, so where it rests
            // depends on the last probe point computed.
            esferita.transform.position = vector1;

            checkCollision1 = Physics.CheckSphere(vector1, sphereRadius, mascara);
            // While side 1 keeps hitting, this runs every frame and queues a new delayed call each
            // time. Each call only activates the same spheres, and CancelInvoke on reset drops
            // those still pending.
            if (checkCollision1)
            {
                agua1.SetActive(true);
                Invoke("doActivarEsfera1", espera);
                check2 = false;
                check3 = false;
                check4 = false;
            }
            else
            {
                // A miss on side 1 hides all four spheres; sides 2 and 4 have no such branch.
                esfera1.SetActive(false);
                esfera2.SetActive(false);
                esfera3.SetActive(false);
                esfera4.SetActive(false);
            }
        }


        if (check2 && lado2)
        {
            vector1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                    gameObject.transform.position.z + distancia);


            checkCollision2 = Physics.CheckSphere(vector1, sphereRadius, mascara);
            if (checkCollision2)
            {
                agua2.SetActive(true);

                Invoke("doActivarEsfera2", espera);

                check1 = false;
                check3 = false;
                check4 = false;
            }

        }

        if (check3 && lado3)
        {
            vector1 = new Vector3(gameObject.transform.position.x + distancia, gameObject.transform.position.y,
                             gameObject.transform.position.z);


            checkCollision3 = Physics.CheckSphere(vector1, sphereRadius, mascara);
            if (checkCollision3)
            {
                agua3.SetActive(true);

                Invoke("doActivarEsfera3", espera);

                check1 = false;
                check2 = false;
                check4 = false;

            }
            else
            {
                esfera1.SetActive(false);
                esfera2.SetActive(false);
                esfera3.SetActive(false);
                esfera4.SetActive(false);
            }
        }

        if (check4 && lado4)
        {
            vector1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                      gameObject.transform.position.z - distancia);


            checkCollision4 = Physics.CheckSphere(vector1, sphereRadius, mascara);
            if (checkCollision4)
            {
                agua4.SetActive(true);
                Invoke("doActivarEsfera4", espera);
                check1 = false;
                check2 = false;
                check3 = false;

            }
        }
        // vector1 holds the last point computed this frame. That is the -z point when side 4 was
        // probed, otherwise an earlier side's point. When no side was probed, for example with all
        // lado flags false, it is the ground point 5 units below.
        esferita.transform.position = vector1;

        //DESACTIVAR AGUAS FUERA
        if (!checkCollision1 && !checkCollision2 && !checkCollision3 && !checkCollision4)
        {
            // No side hit: hide every water and sphere object and reopen all sides, so the next
            // frame probes every enabled side again.
            agua1.SetActive(false);

            agua2.SetActive(false);

            agua3.SetActive(false);
            agua4.SetActive(false);

            esfera1.SetActive(false);
            esfera2.SetActive(false);
            esfera3.SetActive(false);
            esfera4.SetActive(false);

            // The delayed calls still pending would light the spheres again with no water.
            CancelInvoke();

            check1 = true;
            check2 = true;
            check3 = true;
            check4 = true;
        }


    }
    /// <summary>
    /// Lights the spheres of the enabled sides other than side 1; the other three methods do the
    /// same for their own side. Each is reached only by name through Invoke.
    /// </summary>
    void doActivarEsfera1()
    {
        if (lado2)
        {
            esfera2.SetActive(true);
        }
        if (lado3)
        {
            esfera3.SetActive(true);
        }
        if (lado4)
        {
            esfera4.SetActive(true);
        }

    }

    void doActivarEsfera2()
    {
        if (lado1)
        {
            esfera1.SetActive(true);
        }
        if (lado3)
        {
            esfera3.SetActive(true);
        }
        if (lado4)
        {
            esfera4.SetActive(true);
        }

    }

    void doActivarEsfera3()
    {
        if (lado1)
        {
            esfera1.SetActive(true);
        }
        if (lado2)
        {
            esfera2.SetActive(true);
        }
        if (lado4)
        {
            esfera4.SetActive(true);
        }

    }
    void doActivarEsfera4()
    {

        if (lado1)
        {
            esfera1.SetActive(true);
        }
        if (lado2)
        {
            esfera2.SetActive(true);
        }
        if (lado3)
        {
            esfera3.SetActive(true);
        }
    }

}
