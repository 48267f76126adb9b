/*
 * Measures how far the ground drops beside this object in one of four directions and builds a
 * waterfall prefab sized for that drop. It also places an exit sphere and, when the landing spot
 * is tagged Map1, a filter sphere and a coloured circle. Start picks the direction from the
 * cascada1..4 flags, and Update re-measures the drop every frame, rebuilding only when the
 * measured level changes. The probe centre that CheckCollision stores in vector2 is read again by
 * doCheckSuelo, so the level scan must run before the cascade is built. The color field selects
 * the prefab, the circle material and the colorN tags.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CascadaTest2 : MonoBehaviour
{
    /// <summary>
    /// Exit marker, moved and tagged with the current colour each time a cascade is created, and
    /// hidden when the level changes while a cascade exists.
    /// </summary>
    public GameObject esferaSalida;
    /// <summary>
    /// Eighteen prefabs where the first digit is the colour index 1 to 6. The second digit is the
    /// level group: _1 for level 1, _2 for levels 2 and 3, and _3 for any other level.
    /// </summary>
    public GameObject prefabCas1_1;
    public GameObject prefabCas2_1;
    public GameObject prefabCas3_1;
    public GameObject prefabCas4_1;
    public GameObject prefabCas5_1;
    public GameObject prefabCas6_1;
    public GameObject prefabCas1_2;
    public GameObject prefabCas2_2;
    public GameObject prefabCas3_2;
    public GameObject prefabCas4_2;
    public GameObject prefabCas5_2;
    public GameObject prefabCas6_2;
    public GameObject prefabCas1_3;
    public GameObject prefabCas2_3;
    public GameObject prefabCas3_3;
    public GameObject prefabCas4_3;
    public GameObject prefabCas5_3;
    public GameObject prefabCas6_3;
    /// <summary>
    /// Assigned to the circle's renderer according to the colour index in doActivarCirculo.
    /// </summary>
    public Material materialColor1;
    public Material materialColor2;
    public Material materialColor3;
    public Material materialColor4;
    public Material materialColor5;
    public Material materialColor6;
    public GameObject esferaFiltrante;
    public GameObject circulo;
    public GameObject prefabEsfera;
    /// <summary>
    /// Direction flags read in Start, doAsignarValores and the placement methods. When more than
    /// one is set, the later flag in the order 1 to 4 overwrites the values set by the earlier
    /// ones.
    /// </summary>
    public bool cascada1;
    public bool cascada2;
    public bool cascada3;
    public bool cascada4;
    /// <summary>
    /// Ground level from doControlAltura, 0 to 5. altura_old holds the level the current cascade
    /// was built for, so any difference triggers a rebuild.
    /// </summary>
    public int altura;
    public int altura_old;
    /// <summary>
    /// Colour index 1 to 6 that chooses prefab, material and tag.
    /// </summary>
    public int color = 1;
    /// <summary>
    /// Horizontal offset of the ground probe from this object, replaced in Start by the direction
    /// flag.
    /// </summary>
    private float distancia_x = 20;
    private float distancia_z = 20;
    private GameObject cascada;
    private bool instanciar;
    public bool checkSuelo;
    public float distan_y;
    private float var_x;
    private float var_y;
    private float var_z;
    private float var_rota;
    private float varScalex;
    private float varScaley;
    private float varScalez;
    private float variablex;
    private float variablez;
    /// <summary>
    /// Centre of the last probe sphere, written by CheckCollision and read by doCheckSuelo.
    /// </summary>
    private Vector3 vector2;
    /// <summary>
    /// Radius shared by the CheckSphere level probe and the OverlapSphere Map1 check.
    /// </summary>
    private float sphereRadius = 2.0f;
    private Vector3 vector5;
    /// <summary>
    /// Only colliders on these layers count as ground for both probes.
    /// </summary>
    public LayerMask mascaraSuelo;
    public int control = 3;
    private float varx_esfera;
    private float vary_esfera;
    private float varz_esfera;
    public float tanteoY = 0.76f;
    public int contador;
    public bool hacerProceso;
    /// <summary>
    /// For each direction flag, puts the probe 20 units out along one axis, sets the cascade yaw,
    /// and sets the exit-sphere offset 2 units out. The var_x and var_z values set here are
    /// overwritten by doAsignarValores before a cascade is placed.
    /// </summary>
    void Start()
    {
        contador = 0;
        altura_old = 0;

        if (cascada1)
        {
            distancia_x = -20;
            distancia_z = 0;
            var_x = -1.7f;
            var_z = 0.0f;
            var_rota = 90;
            varx_esfera = -1.0f * 2f;
            varz_esfera = 0 * 2f;
        }
        if (cascada2)
        {
            distancia_x = 0;
            distancia_z = 20;
            var_x = 0.0f;
            var_z = 1.7f;
            varx_esfera = 0 * 2f;
            varz_esfera = 1.0f * 2f;

            var_rota = 180;
        }
        if (cascada3)
        {
            distancia_x = 20;
            distancia_z = 0;
            var_x = 1.7f;
            var_z = 0.0f;
            var_rota = -90;
            varx_esfera = 1.0f * 2f;
            varz_esfera = 0 * 2f;
        }
        if (cascada4)
        {
            distancia_x = 0;
            distancia_z = -20;
            var_x = 0.0f;
            var_z = -1.7f;
            varx_esfera = 0;
            varz_esfera = -1.0f * 2f;
            var_rota = 0;


        }
    }


    void Update()
    {

        // Compares the fresh level with altura_old, so the cascade is destroyed and rebuilt only
        // on a change rather than every frame.
        doControlAltura();
        if (altura_old != altura)
        {
            // The helper objects are hidden only when an old cascade exists. Building a new
            // cascade shows them again as needed.
            if (cascada != null)
            {
                Destroy(cascada);
                esferaSalida.SetActive(false);
                esferaFiltrante.SetActive(false);
                circulo.SetActive(false);
            }
            // Level 0 means ground was found at the probe's starting height, or not at all, so no
            // cascade is built.
            if (altura != 0)
            {
                instanciar = true;
                doControlCascada();
            }
            // Recorded even for level 0, so a later rise in level is still seen as a change.
            altura_old = altura;
        }
    }
    /// <summary>
    /// Probes downward in steps of 7.92 units (0, 7.92, 15.84, 23.76, 31.68, 39.6) and stops at the
    /// first hit; the step index becomes the level. For example, a first hit at 23.76 gives altura
    /// 3. With no hit down to 39.6 the level stays 0. Because probing stops at the first hit,
    /// vector2 is left at the hit position whenever the level is above 0.
    /// </summary>
    void doControlAltura()
    {
        altura = 0;
        checkSuelo = false;
        distan_y = 0;
        checkSuelo = CheckCollision(distan_y);
        if (!checkSuelo)
        {
            distan_y = 7.92f;
            checkSuelo = CheckCollision(distan_y);
            if (!checkSuelo)
            {
                distan_y = 15.84f;
                checkSuelo = CheckCollision(distan_y);
                if (!checkSuelo)
                {
                    distan_y = 23.76f;
                    checkSuelo = CheckCollision(distan_y);
                    if (!checkSuelo)
                    {
                        distan_y = 31.68f;
                        checkSuelo = CheckCollision(distan_y);
                        if (!checkSuelo)
                        {
                            distan_y = 39.6f;
                            checkSuelo = CheckCollision(distan_y);
                            if (checkSuelo)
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
    /// Builds one cascade from colour and level: level 1 uses the _1 prefab, levels 2 and 3 the _2
    /// prefab, and any other level the _3 prefab. doAsignarValores runs first because it fills the
    /// position and scale fields used below.
    /// </summary>
    void doControlCascada()
    {
        if (instanciar)
        {
            doAsignarValores();
            if (color == 1)
            {
                esferaSalida.gameObject.tag = "color1";
                if (altura == 1)
                {
                    cascada = Instantiate(prefabCas1_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else if (altura == 2 || altura == 3)
                {
                    cascada = Instantiate(prefabCas1_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else
                {
                    cascada = Instantiate(prefabCas1_3, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
            }
            if (color == 2)
            {
                esferaSalida.gameObject.tag = "color2";
                if (altura == 1)
                {
                    cascada = Instantiate(prefabCas2_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else if (altura == 2 || altura == 3)
                {
                    cascada = Instantiate(prefabCas2_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else
                {
                    cascada = Instantiate(prefabCas2_3, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
            }
            if (color == 3)
            {
                esferaSalida.gameObject.tag = "color3";
                if (altura == 1)
                {
                    cascada = Instantiate(prefabCas3_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else if (altura == 2 || altura == 3)
                {
                    cascada = Instantiate(prefabCas3_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else
                {
                    cascada = Instantiate(prefabCas3_3, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
            }
            if (color == 4)
            {
                esferaSalida.gameObject.tag = "color4";
                if (altura == 1)
                {
                    cascada = Instantiate(prefabCas4_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else if (altura == 2 || altura == 3)
                {
                    cascada = Instantiate(prefabCas4_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else
                {
                    cascada = Instantiate(prefabCas4_3, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
            }
            if (color == 5)
            {
                esferaSalida.gameObject.tag = "color5";
                if (altura == 1)
                {
                    cascada = Instantiate(prefabCas5_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else if (altura == 2 || altura == 3)
                {
                    cascada = Instantiate(prefabCas5_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else
                {
                    cascada = Instantiate(prefabCas5_3, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
            }
            if (color == 6)
            {
                esferaSalida.gameObject.tag = "color6";
                if (altura == 1)
                {
                    cascada = Instantiate(prefabCas6_1, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else if (altura == 2 || altura == 3)
                {
                    cascada = Instantiate(prefabCas6_2, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
                else
                {
                    cascada = Instantiate(prefabCas6_3, new Vector3(var_x, var_y, var_z), Quaternion.Euler(0, var_rota, 0));
                }
            }

            // After parenting, localPosition is set again so the var_x, var_y, var_z offsets are
            // taken relative to this object instead of the world origin used by Instantiate.
            cascada.transform.parent = this.transform;
            cascada.transform.localPosition = new Vector3(var_x, var_y, var_z);
            // Per-level scale comes from doAsignarValores, e.g. level 3 gives (0.5, 0.7, 0.45).
            cascada.transform.localScale = new Vector3(varScalex, varScaley, varScalez);
            doActivarEsferaSalida();
            instanciar = false;
        }
    }
    /// <summary>
    /// Runs the Map1 check before showing the exit sphere, so the filter sphere and circle are
    /// updated in the same frame as the new cascade.
    /// </summary>
    void doActivarEsferaSalida()
    {
        doCheckSuelo();
        esferaSalida.SetActive(true);
        // vary_esfera falls 0.8 per level: level 3 gives -0.8 - 0.8*2 = -2.4.
        esferaSalida.transform.localPosition = new Vector3(varx_esfera, vary_esfera, varz_esfera);

    }
    /// <summary>
    /// Fills var_y and scale per level, then maps the outward distance variablex (1.7, or 1.811 at
    /// level 1) onto x or z for the direction. cascada1 gives (-d, 0), cascada2 (0, d), cascada3
    /// (d, 0) and cascada4 (0, -d). Levels outside 1 to 5 leave var_y and scale unchanged.
    /// </summary>
    private void doAsignarValores()
    {
        variablex = 1.7f;
        variablez = 0;

        if (altura == 1)
        {
            variablex = 1.811f;
            var_y = -0.289f;
            varScalex = 0.42f;
            varScaley = 0.2f;
            varScalez = 0.5f;
        }
        if (altura == 2)
        {
            var_y = -0.506f;
            varScalex = 0.5f;
            varScaley = 0.42f;
            varScalez = 0.45f;
        }
        if (altura == 3)
        {
            var_y = -0.726f;
            varScalex = 0.5f;
            varScaley = 0.7f;
            varScalez = 0.45f;
        }
        if (altura == 4)
        {
            var_y = -0.64f;
            varScalex = 0.5f;
            varScaley = 0.57f;
            varScalez = 0.38f;
        }
        if (altura == 5)
        {
            var_y = -0.712f;
            varScalex = 0.5f;
            varScaley = 0.65f;
            varScalez = 0.38f;
        }

        if (cascada1)
        {
            var_z = variablez;
            var_x = -variablex;
        }
        if (cascada2)
        {
            var_x = variablez;
            var_z = variablex;
        }
        if (cascada3)
        {
            var_z = variablez;
            var_x = variablex;
        }
        if (cascada4)
        {
            var_x = variablez;
            var_z = -variablex;
        }
        vary_esfera = -0.8f - 0.8f * (altura - 1);
    }
    /// <summary>
    /// Collects ground-layer colliders around vector2, the probe point where the ground was found.
    /// The filter sphere and circle are shown only if at least one of those colliders is tagged
    /// Map1; otherwise both are hidden.
    /// </summary>
    void doCheckSuelo()
    {
         Collider[] collid = Physics.OverlapSphere(vector2, sphereRadius, mascaraSuelo);
         bool checkMap1 = false;
         for (int i = 0; i < collid.Length; i++)
         {
             if (collid[i].tag == "Map1")
                 checkMap1 = true;
         }

         if (checkMap1)
         {
             doActivarEsferaFiltrante();
             doActivarCirculo();
         }
         else
         {
             esferaFiltrante.SetActive(false);
             circulo.SetActive(false);
         }
        
    }
    /// <summary>
    /// Height falls 0.76 per level from 0.35, so level 2 gives 0.35 - 1.52 = -1.17, while levels 4
    /// and 5 use fixed values. The outward distance varx grows slightly with level and is mapped to
    /// x or z by the direction flag, the same way as the cascade offset.
    /// </summary>
    void doActivarEsferaFiltrante()
    {
        float varx = 0;
        float vary = 0.35f - 0.76f * (altura);

        if (altura == 1)
        {
            varx = 1.8f;
        }
        if (altura == 2)
        {
            varx = 1.88f;
        }
        if (altura == 3)
        {
            varx = 1.9f;
        }
        if (altura == 4)
        {
            varx = 1.95f;
            vary = -2.71f;
        }
        if (altura == 5)
        {
            varx = 1.95f;
            vary = -3.47f;
        }

        if (cascada1)
        {
            esferaFiltrante.transform.localPosition = new Vector3(-varx, vary, 0);
        }
        if (cascada2)
        {
            esferaFiltrante.transform.localPosition = new Vector3(0, vary, varx);
        }
        if (cascada3)
        {
            esferaFiltrante.transform.localPosition = new Vector3(varx, vary, 0);
        }
        if (cascada4)
        {
            esferaFiltrante.transform.localPosition = new Vector3(0, vary, -varx);
        }

        esferaFiltrante.SetActive(true);
      
    }
    /// <summary>
    /// Placed 2 units out in the cascade direction, using the same height formula as the filter
    /// sphere. The level 4 value -2.69 equals the formula result, while level 5 uses -3.47 where
    /// the formula would give -3.45.
    /// </summary>
    void doActivarCirculo()
    {
        float varx = 2.0f;
        float vary = 0.35f - 0.76f * (altura);
        if (altura == 4)
        {
            vary = -2.69f;
        }
        if (altura == 5)
        {
            vary = -3.47f;
        }
        if (cascada1)
        {
            circulo.transform.localPosition = new Vector3(-varx, vary, 0);
        }
        if (cascada2)
        {
            circulo.transform.localPosition = new Vector3(0, vary, varx);
        }
        if (cascada3)
        {
            circulo.transform.localPosition = new Vector3(varx, vary, 0);
        }
        if (cascada4)
        {
            circulo.transform.localPosition = new Vector3(0, vary, -varx);
        }
        circulo.SetActive(true);

        // Material and tag follow the same colour index as the exit sphere, so the circle and the
        // exit sphere carry matching colorN tags.
        if (color == 1)
        {
            circulo.GetComponent<Renderer>().material = materialColor1;
            circulo.tag = "color1";
            ;
        }
        if (color == 2)
        {
            circulo.GetComponent<Renderer>().material = materialColor2;
            circulo.tag = "color2";
        }
        if (color == 3)
        {
            circulo.GetComponent<Renderer>().material = materialColor3;
            circulo.tag = "color3";
        }
        if (color == 4)
        {
            circulo.GetComponent<Renderer>().material = materialColor4;
            circulo.tag = "color4";
        }
        if (color == 5)
        {
            circulo.GetComponent<Renderer>().material = materialColor5;
            circulo.tag = "color5";
        }
        if (color == 6)
        {
            circulo.GetComponent<Renderer>().material = materialColor6;
            circulo.tag = "color6";
        }
    }

    /// <summary>
    /// Stores the probe centre in vector2, offset horizontally by distancia_x and distancia_z and
    /// lowered by distan_y, then reports whether any ground-layer collider lies within sphereRadius
    /// of it.
    /// </summary>
    public bool CheckCollision(float distan_y)
    {

        vector2 = new Vector3(this.transform.position.x + distancia_x, this.transform.position.y - distan_y, this.transform.position.z + distancia_z);
        return Physics.CheckSphere(vector2, sphereRadius, mascaraSuelo);

    }
}
