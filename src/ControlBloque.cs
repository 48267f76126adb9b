/*
 * Reacts to a collider on the "Objeto" layer entering this object's trigger by probing the space
 * around it with spheres. A probe 5 units below decides whether anything on mascaraSuelo lies
 * under the object. If something does, up to four side probes, each enabled by its lado flag, look
 * for mascara colliders at distancia along -x, +z, +x and -z. A hit shows that side's agua object
 * and, after espera seconds, the esfera objects of the other enabled sides. The private check
 * flags persist between triggers and lock probing onto the side that hit, until a pass finds no
 * hit or no ground; then everything is hidden and all sides are unlocked again.
 */
using UnityEngine;

public class ControlBloque : MonoBehaviour
{

    /// <summary>
    /// These flags switch the four side probes on; the same flags choose which spheres each
    /// doActivarEsfera method may light.
    /// </summary>
    public bool lado1;
    public bool lado2;
    public bool lado3;
    public bool lado4;

    /// <summary>
    /// One radius serves the ground probe and all four side probes.
    /// </summary>
    public float sphereRadius;
    public LayerMask mascara;  //layer a detectar
    public LayerMask mascaraSuelo;  //layer a detectar
    /// <summary>
    /// Horizontal offset of each side probe from this object's position.
    /// </summary>
    public float distancia;
    public float distancia1;

    public float distancia2;
    public float distancia3;
    public bool checkSuelo;  //para suelo

    public bool checkSuelo1;
    public bool checkSuelo2;
    public bool checkSuelo3;
    public bool checkSuelo4;
    /// <summary>
    /// Side probe results are kept between calls. A side not probed in a call keeps its last
    /// result, and the reset test reads all four as they stand.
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

    /// <summary>
    /// Per-side gates, all true after Start and after each reset. A hit on one side sets the other
    /// three false, so later triggers probe only that side until a reset.
    /// </summary>
    bool check1;
    bool check2;
    bool check3;
    bool check4;
    /// <summary>
    /// Delay in seconds, passed to Invoke, before the spheres of the other sides appear.
    /// </summary>
    public float espera;
    public bool test2;
    public bool test3;
    /// <summary>
    /// Counts doProcesoCambio runs; it is only ever incremented.
    /// </summary>
    public int contador;

    void Start()
    {
        check1 = true;
        check2 = true;
        check3 = true;
        check4 = true;
    }

    void Update()
    {

    }

    /// <summary>
    /// Lights the spheres of every enabled side except side 1, the side that hit; it runs through
    /// Invoke after espera. The other three methods follow the same pattern for their own side.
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



    /// <summary>
    /// Only entries from the "Objeto" layer start a pass. The probes run once per such entry, not
    /// per frame, since Update does nothing.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Objeto"))
        {
            doProcesoCambio();
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Cambio")
        {

        }
    }

    /// <summary>
    /// One probing pass. Worked case with lado1 and lado3 set and only side 3 blocked: side 1
    /// misses and hides all spheres. Side 3 then hits, shows agua3, schedules doActivarEsfera3 and
    /// clears check1, check2 and check4, so the next pass probes side 3 alone.
    /// </summary>
    void doProcesoCambio()
    {

        contador = contador + 1;
        //EN LA POSICION DEL SUELO
        vector1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 5f, gameObject.transform.position.z);

        // Ground probe: a sphere 5 units below the pivot, tested against mascaraSuelo only.
        checkSuelo = Physics.CheckSphere(vector1, sphereRadius, mascaraSuelo);

        if (checkSuelo)
        {
            // Order matters within one pass: a hit here clears check2 to check4, so the later
            // sides are skipped for the rest of this pass.
            if (check1 && lado1)
            {
                vector1 = new Vector3(gameObject.transform.position.x - distancia, gameObject.transform.position.y,
                         gameObject.transform.position.z);

                checkCollision1 = Physics.CheckSphere(vector1, sphereRadius, mascara);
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
                    // A miss on side 1 hides every sphere, including any lit by an earlier hit on
                    // another side.
                    esfera1.SetActive(false);
                    esfera2.SetActive(false);
                    esfera3.SetActive(false);
                    esfera4.SetActive(false);
                }
            }


            // Side 2 has no else branch, so a miss here leaves the spheres as they are.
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
                    // A miss on side 3 clears all spheres, the same as a miss on side 1.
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

            //DESACTIVAR AGUAS FUERA
            if (!checkCollision1 && !checkCollision2 && !checkCollision3 && !checkCollision4)
            {
                // No side hit: hide all water and spheres, drop pending calls and reopen every
                // side for the next pass.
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

                // Unlocking all sides lets the next pass probe every enabled side again.
                check1 = true;
                check2 = true;
                check3 = true;
                check4 = true;

            }
        }
        else
        {
            // No ground below: the same full reset runs, the side probes are skipped, and their
            // stored results stay as they last stood.
            agua1.SetActive(false);

            agua2.SetActive(false);

            agua3.SetActive(false);
            agua4.SetActive(false);

            esfera1.SetActive(false);
            esfera2.SetActive(false);
            esfera3.SetActive(false);
            esfera4.SetActive(false);
            CancelInvoke();
            check1 = true;
            check2 = true;
            check3 = true;
            check4 = true;

        }

    }



}
