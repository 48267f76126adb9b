/*
 * Measures the ground drop beside this object and builds a single waterfall prefab stretched to
 * match, plus an exit sphere, on the side chosen by the cascada1..4 flags. Update rescans every
 * frame and rebuilds only when the level changes. Unlike the direction-dependent offsets set in
 * Start, the ground probe in CheckCollision always sits 20 units along negative z.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CascadaTest4 : MonoBehaviour
{
    public GameObject esferaSalida;
    public GameObject prefabCascada;
    public GameObject prefabEsfera;
    public GameObject esferita;
    public bool cascada1;
    public bool cascada2;
    public bool cascada3;
    public bool cascada4;
    /// <summary>
    /// Level 0 to 4. altura_old holds the level the current cascade was built for.
    /// </summary>
    public int altura;
    public int altura_old;
    public int control = 4;
    private GameObject cascada;
    private bool instanciar;
    public bool checkSuelo;
    public float distan_y;
    private float var_x;
    private float var_z;
    private float var_rota;
    
    private float sphereRadius = 2.0f;
    private Vector3 vector2;
    public LayerMask mascaraSuelo;
    private float varx_esfera;
    private float vary_esfera;
    private float varz_esfera;
   
    /// <summary>
    /// Sets the cascade offset 3.13 units out, its yaw, and the exit-sphere offset 2 units out for
    /// the chosen direction. A later flag in the order 1 to 4 overrides an earlier one.
    /// </summary>
    void Start()
    {
        if (cascada1)
        {
            var_x = -3.13f;
            var_z = 0.0f;
            var_rota = 90;
            varx_esfera = -1.0f * 2f;
            varz_esfera = 0 * 2f;
        }
        if (cascada2)
        {
            var_x = 0.0f;
            var_z = 3.13f;
            var_rota = 180;
            varx_esfera =0* 2f;
            varz_esfera =1.0f* 2f;
        }
        if (cascada3)
        {
            var_x = 3.13f;
            var_z = 0f;
            var_rota = 270;
            varx_esfera = 1.0f * 2f;
            varz_esfera = 0 * 2f;
        }
        if (cascada4)
        {
            var_x = 0.0f;
            var_z = -3.13f;
            var_rota = 0;
            varx_esfera = 0*2f;
            varz_esfera =-1.0f*2f;
        }
    }
    
    
    void Update()
    {

        doControlAltura();
        // Destroys and rebuilds only when the level differs from the one last built; a level of 0
        // leaves no cascade.
        if (altura_old != altura)
        {
            if(cascada != null)
            {
                Destroy(cascada);
            }
            if (altura != 0)
            {
                instanciar = true;
                doControlCascada();
            }
            altura_old = altura;
        }
    }
    void OnTriggerEnter(Collider other)
    {

    }

    void OnTriggerExit(Collider other)
    {
       
    }
    /// <summary>
    /// Probes downward at 0, 7.92, 16, 24 and 30 units and takes the index of the first hit as the
    /// level. For example, a first hit at 16 gives level 2. A hit at 0 or no hit at all leaves
    /// level 0.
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
                distan_y = 16f;
                checkSuelo = CheckCollision(distan_y);
                if (!checkSuelo)
                {
                    distan_y = 24f;
                    checkSuelo = CheckCollision(distan_y);
                    if (!checkSuelo)
                    {
                        distan_y = 30f;
                        checkSuelo = CheckCollision(distan_y);
                        if (checkSuelo)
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
    /// Position and stretch grow linearly with level. At level 3, vary = -0.57 - 2 = -2.57, the y
    /// scale delta = 0.07 + 2*0.15 = 0.37, and the exit sphere sits at -0.8 - 1.6 = -2.4.
    /// </summary>
    void doControlCascada()
    {
        if (instanciar)
        {
            float vary = (-0.57f - 1.0f * (altura - 1));
      
            float delta = 0.07f + (altura - 1) * 0.15f;

            vary_esfera = -0.8f - 0.8f * (altura - 1);
            cascada = Instantiate(prefabCascada, new Vector3(var_x, -1.5f, var_z), Quaternion.Euler(0, var_rota, 0));
            cascada.transform.parent = this.transform;
            // The -1.5 world y passed to Instantiate is replaced here by the level-based local
            // position after parenting.
            cascada.transform.localPosition = new Vector3(var_x, vary, var_z);
            cascada.transform.localScale = new Vector3(0.3f, delta, 0.2f);
            esferaSalida.SetActive(true);
            // The exit sphere is shown and moved every time a cascade is built, and is never
            // hidden in this class.
            esferaSalida.transform.localPosition = new Vector3(varx_esfera,vary_esfera , varz_esfera);
            instanciar = false;
        }
    }
    /// <summary>
    /// Moves esferita to the probe centre, which is 20 units along negative z and distan_y below
    /// this object, then tests for ground-layer colliders within radius 2.
    /// </summary>
    public bool CheckCollision(float distan_y)
    {

        vector2 = new Vector3(this.transform.position.x, this.transform.position.y - distan_y, this.transform.position.z - 20f);
        esferita.transform.position = vector2;
        return Physics.CheckSphere(vector2, sphereRadius, mascaraSuelo);
    }
  
}
