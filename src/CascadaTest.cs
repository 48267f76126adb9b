/*
 * Each frame this script probes for ground below a point set 20 units out in one of four
 * horizontal directions and turns the first probe depth that hits into a height level from 0 to 5,
 * or -1 when none hits. When the level or the colour changes, it removes the previous waterfall
 * and joining piece. For a positive level it spawns a waterfall prefab chosen by colour and
 * height, places and scales it from lookup tables, and after a delay places and tags an exit
 * sphere. For level 0 or -1 it instead checks whether a nearby spot is free and, if so, spawns a
 * joining piece there. Start must run first so the direction flags can set the offsets that the
 * other methods share.
 */
using UnityEngine;

public class CascadaTest : MonoBehaviour
{
	public bool activateDebug = false;
	
	// Este es para corregir la pérdida de altura entre el suelo y el canal
	public GameObject esferaSalida;
	/// <summary>
	/// The digit is the colour. The waterfall prefabs ending in _1 are used for levels 1 to 3 and
	/// those ending in _2 for levels 4 and 5.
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
	public GameObject esferaFiltrante;
	private GameObject prefabUnion;
	/// <summary>
	/// These joining pieces are chosen by colour in doCaminoBloqueado and spawned when no waterfall
	/// is placed and the spot ahead is free.
	/// </summary>
	public GameObject prefabUnion1;
	public GameObject prefabUnion2;
	public GameObject prefabUnion3;
	public GameObject prefabUnion4;
	public GameObject prefabUnion5;
	public GameObject prefabUnion6;
	public GameObject prefabEsfera;
    public bool cascada1;
	public bool cascada2;
	public bool cascada3;
	public bool cascada4;
	public GameObject plano;
	public GameObject planoCurvo;
	public GameObject planoFin;
	
	/// <summary>
	/// These are indexed by colour and applied to planoFin's renderer.
	/// </summary>
	public Material materialColor1;
	public Material materialColor2;
	public Material materialColor3;
	public Material materialColor4;
	public Material materialColor5;
	public Material materialColor6;
	
	public int color = 1;//0: ninguno, 1: rojo, 2: azul, 3: verde, 4: amarillo, 5: morado, 6: naranja
    /// <summary>
    /// doControlAltura overwrites this every frame. It is -1 when no probe hits ground, otherwise
    /// it is the index of the first probe depth that hits.
    /// </summary>
    public int altura;
    /// <summary>
    /// -2 is a value doControlAltura never produces, so the first Update after Start or OnEnable
    /// always runs doProcess.
    /// </summary>
    public int altura_old;
	public int color_old;
	private GameObject cascada;
	private bool instanciar;
	
	// para el control de la altura
    public bool checkSuelo;
    public float distan_y;
	/// <summary>
	/// These are the horizontal offsets of the ground probe. Start replaces the defaults when a
	/// direction flag is set.
	/// </summary>
	private float distancia_x = 20f;
	private float distancia_z = 20f;
	
	//para el control de la instancia del prefab
	private float var_x;
	private float var_y;
	private float var_z;
	private float var_rota;
	
	private float var_x1;
	private float var_y1;
	private float var_z1;
	private float var_rota1;
	
	private float varScalex;
	private float varScaley;
	private float varScalez;
    
	// para el control de camino bloqueado
	public bool checkCamino;
	private float sphereRadius = 2f;
	/// <summary>
	/// These are the offsets of the blocked-path probe, set per direction in doCaminoBloqueado.
	/// </summary>
	private float distancia_x1 = 0f;
	private float distancia_z1 = 0f;
	
	private Vector3 vector2;
	private Vector3 vector3;
	
	public LayerMask mascaraSuelo;
	public LayerMask mascaraDefault;
	
	public float tanteoY = 0.76f;
	
	private float varx_esfera;
	private float vary_esfera;
	private float varz_esfera;
	private float sphereRadius1 = 2f;
	
	public int control = 3;
	
	//depuracion orden de instancias
	public int contadorUpdate;
	
	public bool tipoChorro;
	
	private GameObject Agua2;
	/// <summary>
	/// doDestroyCascada sets this before it schedules doDesactivarPlanoFin. doCaminoBloqueado
	/// clears it at level -1 so that the pending call leaves planoFin visible.
	/// </summary>
	private bool desactivar;

	private float time0;
	private float time1;
	
    /// <summary>
    /// Resetting altura_old to -2 forces a rebuild on the next Update after the component is
    /// re-enabled.
    /// </summary>
    private void OnEnable()
    {
        esferaFiltrante.SetActive(false);
        altura_old = -2;
    }
	
	// Use this for initialization
	void Start ()
	{
		contadorUpdate = 0;
		
		altura_old = -2;
		color_old = 1;
		esferaFiltrante.SetActive(false);
		
		// The flags are checked in order, so if several are set the last one wins. Each flag sets
		// the probe 20 units out along one axis, plus the waterfall yaw and the exit-sphere
		// offset. If no flag is set, the probe stays at (20, 0, 20) and the offsets stay at zero.
		if (cascada1)
        {
            distancia_x = -20f;
            distancia_z = 0f;
            var_x = -1.99f;
            var_z = 0f;
            var_rota = 90f;
			//esferita
			varx_esfera = -2f;
			varz_esfera = 0f;
        }
        if (cascada2)
        {
            distancia_x = 0f;
            distancia_z = 20f;
            var_x = 0f;
            var_z = 1.699f;
            var_rota = 180f;
			//esferita
			varx_esfera = 0f;
			varz_esfera = 2f;
        }
        if (cascada3)
        {
            distancia_x = 20f;
            distancia_z = 0f;
            var_x = 1.7f;
            var_z = 0f;
            var_rota = -90f;
			//esferita
			varx_esfera = 2f;
			varz_esfera = 0f;
        }
		if (cascada4)
        {
            distancia_x = 0f;
            distancia_z = -20f;
            var_x = 0f;
            var_z = -1.699f;
            var_rota = 0f;
			//esferita
			varx_esfera = 0f;
			varz_esfera = -2f;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		doControlAltura();
		// The objects are rebuilt only when the level or colour changes, so nothing is recreated
		// on a frame where neither has changed.
		if(altura_old != altura || color_old != color)
        {
            doProcess();
            altura_old = altura;
			color_old = color;
        }
	}
	
	void doProcess()
	{
		time1 = Time.unscaledTime;

		// The old waterfall and joining piece are removed before anything new is spawned, so at
		// most one of each is tracked at a time.
		if(cascada != null)
		{
			doDestroyCascada();
		}
		if (Agua2 != null)
        {
            Destroy(Agua2);
        }
		// Levels 0 and -1 both take the path check. Only -1 also shows planoFin there.
		if (altura > 0)
		{
			instanciar = true;
			doControlCascada();
			
		}
		else
		{
			doCaminoBloqueado();	
		}

	}
	
	/// <summary>
	/// This restores the flat plane, hides the curved plane, the exit sphere and the filter sphere,
	/// and shows planoFin in the current colour. planoFin is hidden again 3 seconds later unless
	/// desactivar is cleared before then.
	/// </summary>
	void doDestroyCascada()
	{
		desactivar = true;
		
		Destroy(cascada);
		esferaFiltrante.SetActive(false);
		plano.SetActive(true);
		planoCurvo.SetActive(false);
		esferaSalida.SetActive(false);
		if (planoFin != null)
        {
		if(color == 1)
		{
			planoFin.GetComponent<Renderer>().material = materialColor1;
		}
		if(color == 2)
		{
			planoFin.GetComponent<Renderer>().material = materialColor2;
		}
		if(color == 3)
		{
			planoFin.GetComponent<Renderer>().material = materialColor3;
		}
		if(color == 4)
		{
			planoFin.GetComponent<Renderer>().material = materialColor4;
		}
		if(color == 5)
		{
			planoFin.GetComponent<Renderer>().material = materialColor5;
		}
		if(color == 6)
		{
			planoFin.GetComponent<Renderer>().material = materialColor6;
		}
		planoFin.SetActive(true);
        }
		
		// Invoke finds the method by its name string, so renaming doDesactivarPlanoFin would break
		// this call without any compile error.
		Invoke("doDesactivarPlanoFin", 3f);
	}


    void doDesactivarPlanoFin()
    {
        if (desactivar && planoFin != null)
        {
				// planoFin is optional, as in doDestroyCascada.
				planoFin.SetActive(false);
        }
    }
	/// <summary>
	/// The probes go down in steps of 0, 7.92, 16, 24, 32 and 38 units, and the first one that hits
	/// sets the level. For example, misses at 0 and 7.92 with a hit at 16 give altura 2, and six
	/// misses give -1. vector2 is left at the last probed point.
	/// </summary>
	void doControlAltura()
	{
		altura = -1;
        checkSuelo = false;
        distan_y = 0f;

		// CheckCollision also stores its probe centre in vector2, which doCheckSuelo reads later.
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
						distan_y = 32f;
						checkSuelo = CheckCollision(distan_y);
						if (!checkSuelo)
						{
						distan_y = 38f;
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
	void doControlCascada()
	{
		if (instanciar)
		{
			if (altura < 1 )
			{
				if (planoFin != null)
				{
					if(color == 1)
					{
						planoFin.GetComponent<Renderer>().material = materialColor1;
					}
					if(color == 2)
					{
						planoFin.GetComponent<Renderer>().material = materialColor2;
					}
					if(color == 3)
					{
						planoFin.GetComponent<Renderer>().material = materialColor3;
					}
					if(color == 4)
					{
						planoFin.GetComponent<Renderer>().material = materialColor4;
					}
					if(color == 5)
					{
						planoFin.GetComponent<Renderer>().material = materialColor5;
					}
					if(color == 6)
					{
						planoFin.GetComponent<Renderer>().material = materialColor6;
					}
					planoFin.SetActive(true);
				}
			}	
			
			// planoFin is hidden while a waterfall is shown, and the position and scale tables are
			// filled before the prefab is chosen.
			if (altura > 0)
			{
				if (planoFin != null)
				{
					planoFin.SetActive(false);
				}
				doAsignarValores();
				
				// For example, colour 3 at level 4 gives altura >= 4, so prefabCas3_2 is used.
				if (color == 1)
				{
					if (altura < 4)
					{
						cascada = Instantiate(prefabCas1_1, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
						
					} else
					{
						cascada = Instantiate(prefabCas1_2, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					}
				}
				if (color == 2)
				{
					if (altura < 4)
					{
						cascada = Instantiate(prefabCas2_1, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					} else
					{
						cascada = Instantiate(prefabCas2_2, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					}
				}
				if (color == 3)
				{
					if (altura < 4)
					{
						cascada = Instantiate(prefabCas3_1, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					} else
					{
						cascada = Instantiate(prefabCas3_2, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					}
				}
				if (color == 4)
				{
					if (altura < 4)
					{
						cascada = Instantiate(prefabCas4_1, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					} else
					{
						cascada = Instantiate(prefabCas4_2, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					}
				}
				if (color == 5)
				{
					if (altura < 4)
					{
						cascada = Instantiate(prefabCas5_1, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					} else
					{
						cascada = Instantiate(prefabCas5_2, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					}
				}
				if (color == 6)
				{
					if (altura < 4)
					{
						cascada = Instantiate(prefabCas6_1, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					} else
					{
						cascada = Instantiate(prefabCas6_2, new Vector3 (var_x, var_y, var_z), Quaternion.Euler(0f,var_rota,0f));
					}
				}
				
				// A colour outside 1..6 matches no branch above, so there is no waterfall to place.
				if (color < 1 || color > 6)
				{
					return;
				}
				
				// Instantiate places the object at var_x, var_y and var_z in world space. After it
				// is parented, localPosition is set again so that the same values are taken
				// relative to this object.
				cascada.transform.parent = this.transform;
				cascada.transform.localPosition = new Vector3 (var_x, var_y, var_z);
				
				cascada.transform.localScale = new Vector3 (varScalex, varScaley, varScalez);
				plano.SetActive(false);
				planoCurvo.SetActive(true);
				
				// The exit sphere waits 1 second for levels 1 to 3, 1.1 seconds for level 4 and
				// 1.2 seconds for level 5.
				var esperar = 0f;
				if (altura == 1)
                {
					esperar = 1f;
                }
				if (altura == 2)
                {
					esperar = 1f;
                }
				
				if (altura == 3)
                {
					esperar = 1f;
                }
				
				if (altura == 4)
                {
					esperar = 1.1f;
                }
				
				if (altura == 5)
                {
					esperar = 1.2f;
                }
				// The delayed call reads altura and color when it fires, not the values from this
				// moment.
				Invoke("doActivarEsferaSalida", esperar);
				
				
			}
			
			
		}
		instanciar = false;
	}
	
	/// <summary>
	/// This runs only if the level is still positive when the delayed call fires. It decides the
	/// filter sphere from the ground probe, then moves the exit sphere and tags it with the colour.
	/// Each tag must exist in the project's tag list, because Unity throws when an undefined tag is
	/// assigned.
	/// </summary>
	void doActivarEsferaSalida()
	{
		if (altura > 0)
		{
			doCheckSuelo();
			esferaSalida.SetActive(true);
			esferaSalida.transform.localPosition = new Vector3 (varx_esfera, vary_esfera, varz_esfera);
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
			if (color == 4)
			{
				esferaSalida.gameObject.tag = "color4";
			}
			if (color == 5)
			{
				esferaSalida.gameObject.tag = "color5";
			}
			if (color == 6)
			{
				esferaSalida.gameObject.tag = "color6";
			}
		}
	}
	
	/// <summary>
	/// This fills the tables by level. tipoChorro changes the height offset only for levels 1 and
	/// 2.
	/// </summary>
	void doAsignarValores()
	{
		if (altura == 1)
		{
			var_y = -0.159f;
			if (tipoChorro == true)
			{
				var_y = -0.25f;
			}
			varScalex = 0.48f;
			varScaley = 0.2f;
			varScalez = 0.405f;
		}
		if (altura == 2)
		{
			var_y = -0.298f;
			if (tipoChorro == true)
			{
				var_y = -0.377f;
			}
			varScalex = 0.5f;
			varScaley = 0.3f;
			varScalez = 0.41f;
		}
		if (altura == 3)
		{
			var_y = -0.595f;
			varScalex = 0.5f;
			varScaley = 0.51f;
			varScalez = 0.4f;
		}
		if (altura == 4)
		{
			var_y = -0.446f;
			varScalex = 0.5f;
			varScaley = 0.4f;
			varScalez = 0.38f;
		}
		if (altura == 5)
		{
			var_y = -0.54f;
			varScalex = 0.5f;
			varScaley = 0.47f;
			varScalez = 0.4f;
		}
		
		// The horizontal offset lies along the facing axis, with a size of 1.714, 1.73, 1.699,
		// 1.635 or 1.7 for levels 1 to 5. Its sign and axis come from the direction flag.
		if (cascada1)
		{
			var_z = 0f;
			if (altura == 1)
			{	
				var_x = -1.714f;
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
				var_z = 1.714f;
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
				var_x = 1.714f;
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
				var_z = -1.714f;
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
		
		// The exit sphere drops 0.8 units per level. For example, altura 3 gives -0.8 - 0.8 * 2 =
		// -2.4.
		vary_esfera = -0.8f-0.8f*(altura-1);
		
		
	}
	
	/// <summary>
	/// vector2 is the last point that doControlAltura probed this frame. With a positive level,
	/// that is the point whose probe hit. Among the ground-layer colliders there, a collider tagged
	/// "Map1" turns the filter sphere on, and anything else turns it off.
	/// </summary>
	void doCheckSuelo()
	{
		Collider[] all = Physics.OverlapSphere (vector2, sphereRadius, mascaraSuelo);
        bool check = false;
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].tag == "Map1")
            {
                check = true;
            }
        }
        if (check)
        {
            doActivarEsferaFiltrante();
        }
        else
        {
            esferaFiltrante.SetActive(false);
        }
	}
	
	void doActivarEsferaFiltrante()
	{
		
		var desplazamiento = 0f;
		// For levels 1 to 3 the height is 0.35 - 0.76 * altura. For example, level 2 gives -1.17.
		// Levels 4 and 5 override it with fixed values.
		var tanteoy = 0.35f - altura*0.76f;
		if (altura == 1)
		{
			desplazamiento = 1.8f;
		}
		
		if (altura == 2)
		{
			desplazamiento = 1.88f;
		}
		
		if (altura == 3)
		{
			desplazamiento = 1.9f;
		}
		
		if (altura == 4)
		{
			desplazamiento = 1.972f;
			tanteoy = -2.706f;
		}
		
		if (altura == 5)
		{
			desplazamiento = 2.063f;
			tanteoy = -3.473f;
		}
		
		// The filter sphere is pushed out along the same axis and in the same direction as the
		// waterfall.
		if (cascada1)
		{
			esferaFiltrante.transform.localPosition = new Vector3(-desplazamiento,tanteoy, 0f);
		}
		if (cascada2)
		{
			esferaFiltrante.transform.localPosition = new Vector3(0f, tanteoy, desplazamiento);
		}
		if (cascada3)
		{
			esferaFiltrante.transform.localPosition = new Vector3(desplazamiento, tanteoy, 0f);
		}
		if (cascada4)
		{
			esferaFiltrante.transform.localPosition = new Vector3(0f, tanteoy, -desplazamiento);
		}
		
		esferaFiltrante.SetActive(true);
	}
	
	/// <summary>
	/// At level -1, planoFin is shown in the current colour and desactivar is cleared, so the hide
	/// scheduled by doDestroyCascada does nothing. The probe then checks 12 units out and 1 unit up
	/// against mascaraDefault.
	/// </summary>
	void doCaminoBloqueado()
	{
		if(altura == -1 && planoFin != null)
		{
			if(color == 1)
			{
				// planoFin is optional here too, as in the other methods.
				planoFin.GetComponent<Renderer>().material = materialColor1;
			}
			if(color == 2)
			{
				planoFin.GetComponent<Renderer>().material = materialColor2;
			}
			if(color == 3)
			{
				planoFin.GetComponent<Renderer>().material = materialColor3;
			}
			if(color == 4)
			{
				planoFin.GetComponent<Renderer>().material = materialColor4;
			}
			if(color == 5)
			{
				planoFin.GetComponent<Renderer>().material = materialColor5;
			}
			if(color == 6)
			{
				planoFin.GetComponent<Renderer>().material = materialColor6;
			}
			planoFin.SetActive(true);
            desactivar = false;
        }
		
		if (cascada1)
		{
			distancia_x1 = -12f;
            distancia_z1 = 0f;
		}
		if (cascada2)
        {
            distancia_x1 = 0f;
            distancia_z1 = 12f;
        }
        if (cascada3)
        {
            distancia_x1 = 12f;
            distancia_z1 = 0f;
        }
        if (cascada4)
        {
            distancia_x1 = 0f;
            distancia_z1 = -12f;
        }
		
		checkCamino = true;	
		// true means something occupies the spot, so no joining piece is spawned.
		checkCamino = CheckCollision1(distancia_x1, distancia_z1);
		
		if (!checkCamino && color >= 1 && color <= 6)
		{
			
			if (color == 1)
			{
				prefabUnion = prefabUnion1;
				
			}
			if (color == 2)
			{
				prefabUnion = prefabUnion2;
				
			}
			if (color == 3)
			{
				prefabUnion = prefabUnion3;
				
			}
			if (color == 4)
			{
				prefabUnion = prefabUnion4;

			}
			if (color == 5)
			{
				prefabUnion = prefabUnion5;

			}
			if (color == 6)
			{
				prefabUnion = prefabUnion6;

			}
			// The joining piece sits 1.207 units out along the facing axis at -0.14 height, turned
			// with the same yaw as the waterfall.
			doAsignarValores1();
			// A colour outside 1..6 never gets here, so prefabUnion is always the current colour's.
			Agua2 = Instantiate(prefabUnion, new Vector3 (var_x1, -0.14f, var_z1), Quaternion.Euler(0f,var_rota1,0f));
			Agua2.transform.parent = this.transform;
			Agua2.transform.localPosition = new Vector3 (var_x1, -0.14f, var_z1);
		}
	}
	
	void doAsignarValores1()
	{
		// The values are reset first, so with no direction flag the piece lands at this object's
		// local origin with zero yaw.
		var_rota1 = 0f;
		var_x1 = 0f;
		var_z1 = 0f;
		if (cascada1)
		{
			var_rota1 = 90f;
			var_x1 = -1.207f;
			var_z1 = 0f;
		}
		if (cascada2)
		{
			var_rota1 = 180f;
			var_x1 = 0f;
			var_z1 = 1.207f;
		}
		if (cascada3)
		{
			var_rota1 = -90f;
			var_x1 = 1.207f;
			var_z1 = 0f;
		}
		if (cascada4)
		{
			var_rota1 = 0f;
			var_x1 = 0f;
			var_z1 = -1.207f;
		}
	}
	
	
    /// <summary>
    /// The parameter hides the field of the same name. The sphere has radius 2, sits at the
    /// horizontal offset and is lowered by distan_y, and only mascaraSuelo layers count.
    /// </summary>
    public bool CheckCollision(float distan_y)
    {
        vector2 = new Vector3(this.transform.position.x + distancia_x, this.transform.position.y - distan_y, this.transform.position.z + distancia_z);
        return Physics.CheckSphere(vector2, sphereRadius, mascaraSuelo);
    }
	
	/// <summary>
	/// The sphere has radius 2 and sits 1 unit above this object at the given offset. Its centre is
	/// stored in vector3.
	/// </summary>
	public bool CheckCollision1(float distancia_x1, float distancia_z1)
    {
		vector3 = new Vector3(this.transform.position.x + distancia_x1, this.transform.position.y + 1f, this.transform.position.z + distancia_z1);
		return Physics.CheckSphere(vector3, sphereRadius1, mascaraDefault);
    }
	
	
}
