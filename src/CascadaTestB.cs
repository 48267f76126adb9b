/*
 * Places a waterfall on one side of this object, sized to how far the ground drops beside that
 * side. Start fixes the side from the cascada flags, which sets the ground-probe offset, the model
 * rotation and the exit-sphere position. Every frame doControlAltura probes downward beside that
 * side to get altura. Update rebuilds through doControlCascada and doAsignarValores whenever
 * altura or color differ from the values last built. The result is either a parented waterfall
 * prefab plus esferaSalida tagged with the color, or, when no ground is found at all, the colored
 * planoFin.
 */
using UnityEngine;

public class CascadaTestB : MonoBehaviour
{

    /// <summary>
    /// Marker moved to the foot of the waterfall and tagged "color1" to "color3"; it is hidden
    /// whenever the waterfall is destroyed for a height change.
    /// </summary>
    public GameObject esferaSalida;

    /// <summary>
    /// The _1 prefabs are used for altura 1 to 3 and the _2 prefabs for altura 4 and 5, one pair
    /// per color.
    /// </summary>
    public GameObject prefabCas1_1;
    public GameObject prefabCas2_1;
    public GameObject prefabCas3_1;

    public GameObject prefabCas1_2;
    public GameObject prefabCas2_2;
    public GameObject prefabCas3_2;

    public GameObject prefabEsfera;

    /// <summary>
    /// Start applies these in order 1 to 4, so if several are set the last one decides. If none is
    /// set, the probe keeps its field defaults of 20 on both x and z.
    /// </summary>
    public bool cascada1;
    public bool cascada2;
    public bool cascada3;
    public bool cascada4;

    public GameObject planoFin;

    public Material materialColor1;
    public Material materialColor2;
    public Material materialColor3;

    /// <summary>
    /// 1, 2 or 3 selects the prefab, the planoFin material and the esferaSalida tag.
    /// </summary>
    public int color = 1;

    /// <summary>
    /// -1 when no probe touches ground, else 0 to 5; altura_old and color_old hold the values the
    /// current waterfall was built for.
    /// </summary>
    public int altura;
    public int altura_old;
    public int color_old;

    private GameObject cascada;
    /// <summary>
    /// Set just before doControlCascada and cleared at its end, so each change causes one build.
    /// </summary>
    private bool instanciar;

    public bool checkSuelo;

    public float distan_y;

    /// <summary>
    /// Horizontal offset, in world axes, from this object to the ground probe; Start makes one of
    /// them ±20 and the other 0.
    /// </summary>
    private float distancia_x = 20.0f;
    private float distancia_z = 20.0f;
    float sphereRadius = 2f;

    public int control = 3;

    /// <summary>
    /// Local position and Y rotation of the waterfall; var_y and the outward x or z offset are
    /// replaced per height in doAsignarValores before each build.
    /// </summary>
    private float var_x;
    private float var_y;
    private float var_z;
    private float var_rota;

    private float varScalex;
    private float varScaley;
    private float varScalez;

    public float tanteoY = 0.76f;

    Vector3 vector2;

    public LayerMask mascaraSuelo;

    /// <summary>
    /// Local position of esferaSalida; x and z come from the side in Start, y from altura in
    /// doAsignarValores.
    /// </summary>
    private float varx_esfera;
    private float vary_esfera;
    private float varz_esfera;

    public int contadorUpdate;

    void Start()
    {
        contadorUpdate = 0;
        altura_old = 0;
        color_old = 1;

        // cascada1 probes toward -x, cascada2 toward +z, cascada3 toward +x and cascada4 toward
        // -z; the waterfall is turned 90, 180, -90 or 0 degrees about Y to match.
        if (cascada1)
        {
            distancia_x = -20.0f;
            distancia_z = 0f;
            var_x = -1.99f;
            var_z = 0;
            var_rota = 90;
            varx_esfera = -2;
            varz_esfera = 0;
        }

        if (cascada2)
        {
            distancia_x = 0f;
            distancia_z = 20.0f;
            var_x = 0;
            var_z = 1.699f;
            var_rota = 180;
            varx_esfera = 0;
            varz_esfera = 2;
        }

        if (cascada3)
        {
            distancia_x = 20.0f;
            distancia_z = 0f;
            var_x = 1.7f;
            var_z = 0;
            var_rota = -90;
            varx_esfera = 2;
            varz_esfera = 0;
        }

        if (cascada4)
        {
            distancia_x = 0f;
            distancia_z = -20.0f;
            var_x = 0;
            var_z = -1.699f;
            var_rota = 0;
            varx_esfera = 0;
            varz_esfera = -2;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Height is measured again every frame, so if this object or the ground moves, the
        // waterfall is rebuilt on the next frame.
        doControlAltura();

        // Only a change rebuilds. The old waterfall is destroyed first, so at most one built
        // waterfall is a child at a time.
        if (altura_old != altura)
        {
            if (cascada != null)
            {
                Destroy(cascada);
                esferaSalida.SetActive(false);
            }

            // Height 0 means ground sits directly beside the face, so no waterfall is drawn and
            // the end plane goes.
            if (altura != 0)
            {
                instanciar = true;
                doControlCascada();
            }
            else if (planoFin != null)
            {
                planoFin.SetActive(false);
            }

            altura_old = altura;

        }

        // A color change at the same height rebuilds as well, so the prefab and tag match the new
        // color; with altura -1 this only recolors planoFin.
        if (color_old != color)
        {
            if (cascada != null)
            {
                Destroy(cascada);
            }

            if (altura != 0)
            {
                instanciar = true;
                doControlCascada();
            }

            color_old = color;

        }
    }

    /// <summary>
    /// Probes at depths 0, 7.92, 16, 24, 30 and 34 below this object and stops at the first that
    /// touches ground. altura is that probe's index, 0 to 5, or -1 when none hit. Example: no
    /// ground at 0 or 7.92 but ground at 16 gives altura 2. distan_y and checkSuelo are left
    /// showing the last probe tried.
    /// </summary>
    private void doControlAltura()
    {
        altura = -1;

        checkSuelo = false;
        distan_y = 0f;
        checkSuelo = CheckCollision(distan_y);

        if (checkSuelo == false)
        {
            distan_y = 7.92f;
            checkSuelo = CheckCollision(distan_y);
            if (checkSuelo == false)
            {
                distan_y = 16.0f;
                checkSuelo = CheckCollision(distan_y);
                if (checkSuelo == false)
                {
                    distan_y = 24.0f;
                    checkSuelo = CheckCollision(distan_y);
                    if (checkSuelo == false)
                    {
                        distan_y = (24.0f + 6.0f);
                        checkSuelo = CheckCollision(distan_y);
                        if (checkSuelo == false)
                        {
                            distan_y = (24.0f + 10.0f);
                            checkSuelo = CheckCollision(distan_y);

                            if (checkSuelo == true)
                            {
                                altura = 5;
                            }
                        }
                        else
                        {
                            altura = 4;
                        }
                    }
                    else
                    {
                        altura = 3;
                    }

                }
                else
                {
                    altura = 2;
                }
            }
            else
            {
                altura = 1;
            }

        }
        else
        {
            altura = 0;

        }
    }

    /// <summary>
    /// With altura -1, only planoFin is recolored and shown. Any other height hides planoFin and
    /// builds a waterfall from color and height.
    /// </summary>
    private void doControlCascada()
    {
        if (instanciar)
        {
            if (altura == -1)
            {

                if (planoFin != null)
                {
                    if (color == 1)
                    {
                        planoFin.GetComponent<Renderer>().material = materialColor1;
                    }
                    if (color == 2)
                    {
                        planoFin.GetComponent<Renderer>().material = materialColor2;
                    }
                    if (color == 3)
                    {
                        planoFin.GetComponent<Renderer>().material = materialColor3;
                    }

                    planoFin.SetActive(true);
                }
            }
            else
            {
                if (planoFin != null)
                {
                    planoFin.SetActive(false);
                }

                doAsignarValores();

                if (color == 1)
                {
                    if (altura < 4)
                    {
                        cascada = Instantiate(prefabCas1_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0f, var_rota, 0f));
                    }
                    else
                    {
                        cascada = Instantiate(prefabCas1_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0f, var_rota, 0f));
                    }
                }

                if (color == 2)
                {
                    if (altura < 4)
                    {
                        cascada = Instantiate(prefabCas2_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0f, var_rota, 0f));
                    }
                    else
                    {
                        cascada = Instantiate(prefabCas2_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0f, var_rota, 0f));
                    }
                }

                if (color == 3)
                {
                    if (altura < 4)
                    {
                        cascada = Instantiate(prefabCas3_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0f, var_rota, 0f));
                    }
                    else
                    {
                        cascada = Instantiate(prefabCas3_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0f, var_rota, 0f));
                    }
                }

                // The position given to Instantiate is replaced here. After parenting,
                // localPosition and localScale make the offsets and scale relative to this object,
                // so the waterfall follows it.
                cascada.transform.parent = this.transform;
                cascada.transform.localPosition = new Vector3(var_x, var_y, var_z);
                cascada.transform.localScale = new Vector3(varScalex, varScaley, varScalez);


                //ESFERA
                esferaSalida.SetActive(true);
                // Example: altura 3 on cascada2 gives (0, -2.4, 2).
                esferaSalida.transform.localPosition = new Vector3(varx_esfera, vary_esfera, varz_esfera);

                if (color == 1)
                {
                    esferaSalida.gameObject.tag = "color1";
                }
                if (color == 2)
                {
                    esferaSalida.gameObject.tag = "color2";
                }
                if (color == 3)
                {
                    esferaSalida.gameObject.tag = "color3";
                }
            }

            instanciar = false;
        }
    }

    /// <summary>
    /// Fills in, per altura 1 to 5, the waterfall's local y offset and scale, then its distance out
    /// from the side, then the exit sphere height. The sphere height drops 0.8 per step: -0.8 at
    /// altura 1 and -4.0 at altura 5. Heights 0 and -1 leave the values as they were; this is not
    /// called for -1, and Update builds nothing for 0.
    /// </summary>
    private void doAsignarValores()
    {

        if (altura == 1)
        {
            var_y = -0.157f;
            varScalex = 0.48f;
            varScaley = 0.2f;
            varScalez = 0.405f;
        }
        if (altura == 2)
        {
            var_y = -0.443f;
            varScalex = 0.5f;
            varScaley = 0.4f;
            varScalez = 0.41f;
        }
        if (altura == 3)
        {
            var_y = -0.725f;
            varScalex = 0.5f;
            varScaley = 0.6f;
            varScalez = 0.4f;
        }
        if (altura == 4)
        {
            var_y = -0.64f;
            varScalex = 0.5f;
            varScaley = 0.54f;
            varScalez = 0.38f;
        }
        if (altura == 5)
        {
            var_y = -0.798f;
            varScalex = 0.5f;
            varScaley = 0.65f;
            varScalez = 0.4f;
        }

        // Each side zeroes the axis it does not use and sets the other to about ±1.7, varying
        // slightly with height.
        if (cascada1)
        {
            var_z = 0f;

            if (altura == 1)
            {
                var_x = -1.712f;
            }
            if (altura == 2)
            {
                var_x = -1.73f;
            }
            if (altura == 3)
            {
                var_x = -1.699f;
            }
            if (altura == 4)
            {
                var_x = -1.635f;
            }
            if (altura == 5)
            {
                var_x = -1.7f;
            }

        }

        if (cascada2)
        {
            var_x = 0f;

            if (altura == 1)
            {
                var_z = 1.712f;
            }
            if (altura == 2)
            {
                var_z = 1.73f;
            }
            if (altura == 3)
            {
                var_z = 1.699f;
            }
            if (altura == 4)
            {
                var_z = 1.635f;
            }
            if (altura == 5)
            {
                var_z = 1.7f;
            }

        }

        if (cascada3)
        {
            var_z = 0f;

            if (altura == 1)
            {
                var_x = 1.712f;
            }
            if (altura == 2)
            {
                var_x = 1.73f;
            }
            if (altura == 3)
            {
                var_x = 1.699f;
            }
            if (altura == 4)
            {
                var_x = 1.635f;
            }
            if (altura == 5)
            {
                var_x = 1.7f;
            }

        }

        if (cascada4)
        {
            var_x = 0f;

            if (altura == 1)
            {
                var_z = -1.712f;
            }
            if (altura == 2)
            {
                var_z = -1.73f;
            }
            if (altura == 3)
            {
                var_z = -1.699f;
            }
            if (altura == 4)
            {
                var_z = -1.635f;
            }
            if (altura == 5)
            {
                var_z = -1.7f;
            }

        }

        //ESFERA
        vary_esfera = -0.8f - (0.8f * (altura - 1));

    }

    /// <summary>
    /// Tests a sphere of sphereRadius, placed distancia_x and distancia_z from this object's world
    /// position and distan_y below it, against the mascaraSuelo layers. The parameter hides the
    /// field of the same name. The offsets are in world axes, so rotating this object does not turn
    /// the probe. vector2 keeps the last center tested.
    /// </summary>
    public bool CheckCollision(float distan_y)
    {
        vector2 = new Vector3(this.transform.position.x + distancia_x, this.transform.position.y - distan_y, this.transform.position.z + distancia_z);
        return Physics.CheckSphere(vector2, sphereRadius, mascaraSuelo);
    }

}
