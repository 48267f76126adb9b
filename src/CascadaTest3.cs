/*
 * Spawns a colour-chosen fountain prefab on top of this object while nothing on the ground layers
 * is detected above it, and destroys the fountain once something is. Update probes every frame
 * while activa is 1. The creada flag stops the fountain from being instantiated again each frame,
 * and it is cleared only when the fountain is destroyed.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
public class CascadaTest3 : MonoBehaviour
{
    public GameObject esferaSalida;
    
    private GameObject prefabFuente;
    public GameObject prefabFuente1;
    public GameObject prefabFuente2;
    public GameObject prefabFuente3;
    public GameObject prefabFuente4;
    public GameObject prefabFuente5;
    public GameObject prefabFuente6;
    public GameObject prefabEsfera;

    public GameObject fuente;
    public GameObject esferita;


    private bool instanciar;
    public int color = 1;
    public bool ObjetoArriba;
    public bool checkObjetoArriba;
    public float distan_y;
    private float var_rota;
   
    private float sphereRadius = 2.0f;
    private Vector3 vector2;
    public LayerMask mascaraSuelo;
    /// <summary>
    /// Update does nothing unless this is 1; Start sets it to 1.
    /// </summary>
    public int activa;
    public bool creada;
    void Start()
    {
        activa = 1;
        creada = false;
      
    }


    void Update()
    {
        if (activa == 1)
        {
            doControlObjetoArriba();
            // A fountain is created only on the first frame with nothing above; creada blocks
            // repeats until it is destroyed.
            if (!ObjetoArriba)
            {
                if (!creada)
                {
                    instanciar = true;
                    doCrearFuente();
                    creada = true;
                }
                
            }
            else
            {
                
                if (fuente != null)
                {
                    Destroy(fuente);
                    creada = false;
                }
                
            }
            
        }
    }
    void doControlObjetoArriba()
    {
        ObjetoArriba = false;
        checkObjetoArriba = false;
        checkObjetoArriba = CheckCollision(distan_y);
        if (checkObjetoArriba)
        {
            ObjetoArriba = true;
        }
    }
    /// <summary>
    /// Picks the prefab for color 1 to 6 and places it 1.2 units above this object after parenting.
    /// It then shows esferaSalida and tags it with "color" plus the index, e.g. color 3 gives
    /// color3.
    /// </summary>
    void doCrearFuente()
    {
        if (instanciar)
        {
            if (color == 1)
            {
                prefabFuente = prefabFuente1;
            }
            if (color == 2)
            {
                prefabFuente = prefabFuente2;
            }
            if (color == 3)
            {
                prefabFuente = prefabFuente3;
            }
            if (color == 4)
            {
                prefabFuente = prefabFuente4;
            }
            if (color == 5)
            {
                prefabFuente = prefabFuente5;
            }
            if (color == 6)
            {
                prefabFuente = prefabFuente6;
            }
            fuente = Instantiate(prefabFuente, new Vector3(0,1.2f,0), Quaternion.Euler(0, 0, 0));
            fuente.transform.parent = this.transform;
            fuente.transform.localPosition = new Vector3(0, 1.2f, 0);
            esferaSalida.SetActive(true);
            
            esferaSalida.gameObject.tag = "color" + color;
            instanciar = false;
        }
    }
    /// <summary>
    /// Tests a sphere of radius 2 centred distan_y above this object, and moves esferita to that
    /// centre to mark the probe point.
    /// </summary>
    public bool CheckCollision(float distan_y)
    {
       
        vector2 = new Vector3(this.transform.position.x, this.transform.position.y + distan_y, this.transform.position.z);
        esferita.transform.position = vector2;
        return Physics.CheckSphere(vector2, sphereRadius, mascaraSuelo);
    }
   }
