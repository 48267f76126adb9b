using UnityEngine;

/// <summary>
/// Keeps a fountain of the selected colour on this piece while activa is 1 and nothing on
/// mascaraSuelo is within 2 units of the point distan_y above it.
/// </summary>
public class CascadaTest1 : MonoBehaviour
{
	// Este es para corregir la pérdida de altura entre el suelo y el canal
	public GameObject esferaSalida;
	public GameObject prefabFuente1;
	public GameObject prefabFuente2;
	public GameObject prefabFuente3;
	public GameObject prefabEsfera;
	
	public int color = 1;//0: ninguno, 1: rojo, 2: azul, 3: verde, 4: amarillo, 5: morado, 6: naranja
	public int color_old;
	public GameObject fuente;
	public GameObject esferita;
	private bool instanciar;
	
	// para el control de la altura
    public bool ObjetoArriba;
    public bool checkObjetoArriba;
    public float distan_y;
	
	//para el control de la instancia del prefab
	private float var_rota;
	
	private float sphereRadius = 2f;
	
	private Vector3 vector2;
	
	public LayerMask mascaraSuelo;
	
	public int activa;
	public int activa_old;
	public bool creada;
	
	
	// Use this for initialization
	void Start ()
	{
		activa_old = 0;
		activa = 0;
		creada = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(activa == 1)
		{
			doControlObjetoArriba();
			if (!ObjetoArriba)
			{
				// A colour other than the fountain's removes it, so it is spawned again in the new one.
				if (fuente != null && color_old != color)
				{
					Destroy(fuente);
					creada = false;
				}
				// creada stops the fountain from being spawned again each frame; it is cleared
				// only when the fountain is destroyed.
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
		// With activa at 0 the fountain is removed; other values of activa leave the current state
		// as it is.
		if(activa == 0)
		{
			if (fuente != null)
			{
				Destroy(fuente);
				creada = false;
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
	void doCrearFuente()
	{
		if (instanciar)
		{
			// Only colours 1 and 2 have their own prefab and tag; every other value, including 0,
			// falls back to the third.
			if (color == 1)
			{
				fuente = Instantiate(prefabFuente1, new Vector3 (0f, 0.7f, 0f), Quaternion.Euler(0f, 0f,0f));
			} else if (color == 2)
			{
				fuente = Instantiate(prefabFuente2, new Vector3 (0f, 0.7f, 0f), Quaternion.Euler(0f,0f,0f));
			
			} else
			{
				fuente = Instantiate(prefabFuente3, new Vector3 (0f, 0.7f, 0f), Quaternion.Euler(0f,0f,0f));
			}
				
			fuente.transform.parent = this.transform;
			fuente.transform.localPosition = new Vector3 (0f, 0.7f, 0f);
			color_old = color;
			esferaSalida.SetActive(true);
			if (color == 1)
			{
				esferaSalida.gameObject.tag = "color1";
			} else if (color == 2)
			{
				esferaSalida.gameObject.tag = "color2";
			} else
			{
				esferaSalida.gameObject.tag = "color3";
			}
			instanciar = false;
		}
	}
	
	
	 public bool CheckCollision(float distan_y)
    {
        vector2 = new Vector3(this.transform.position.x, this.transform.position.y + distan_y, this.transform.position.z);
		// Moves esferita to the probe point, so the sphere checked is visible in the scene.
		esferita.transform.position = vector2;
        return Physics.CheckSphere(vector2, sphereRadius, mascaraSuelo);
    }
	
}
