/*
 * Lets the player pick up a block with the mouse, drag it over the map and drop it onto a grid
 * cell, where it eases into place. Each frame Update hands control to HandleMouseSwipe, which
 * calls doProcess1 on press, doEnd on release, doFijarPieza while a dropped block settles, and
 * doProcessMove while dragging. The picked object's parent transform is what moves; planoGuia
 * marks the cell under the cursor, and doEnd turns its position into puntoFinal. Nothing moves
 * while ControladorJuego.piezasMovibles is false, and the static MoviendoBloque stays true from
 * pick-up until the block has settled.
 */
using UnityEngine;
using UnityEngine.UI;
 

public class MoveBloque : MonoBehaviour
{

    /// <summary>
    /// Lerp rate per second used by doFijarPieza while a dropped block settles onto puntoFinal.
    /// </summary>
    public float smoothSpeed = 10.5f;
    /// <summary>
    /// Lerp rate per second used by doProcessMove while a held block follows the cursor; at 2.4 and
    /// 60 fps each frame closes about 4% of the remaining gap.
    /// </summary>
    public float smoothSpeed1 = 2.4f;
    /// <summary>
    /// Static, so one flag is shared by every MoveBloque: set in doProcess1 on pick-up and cleared
    /// in doFijarPieza only once the block has snapped into place.
    /// </summary>
    [SerializeField] public static bool MoviendoBloque;
    public bool MoviendoBloqueTest;
    public bool cambiado;
    /// <summary>
    /// Static; doEnd sets it on each drop and nothing in this class clears it.
    /// </summary>
    public static bool objetoCambiado = false;
    /// <summary>
    /// Object under the cursor at the last press, or null if that press picked nothing; its parent
    /// is what moves.
    /// </summary>
    public GameObject getTarget;
    public GameObject esferaCentro;
    public GameObject target1;
    public GameObject esferaGuia;
    /// <summary>
    /// Drop marker; doEnd takes its position plus 4.2 in y as the block's resting point.
    /// </summary>
    public GameObject planoGuia;
    /// <summary>
    /// Alternate marker, moved instead of planoGuia when the cell is Suelo1 ground or at y 53 or
    /// above, so planoGuia keeps the last valid cell.
    /// </summary>
    public GameObject planoGuia1;
    public bool isMouseDragging;
    private Vector3 offsetValue;
    private Vector3 positionOfScreen;
    private Vector3 hitPosition;
    private Vector3 hitPosition1, hitPosition2, hitPosition3, hitPosition2Old, desiredPosition1;
    public bool cogeObjeto, test1, test2;
    private int giroOld;
    public float distancia;
    /// <summary>
    /// -1 sets every bit, so this mask covers all layers.
    /// </summary>
    public LayerMask mask = -1;
    public LayerMask mascara;
    public LayerMask mascaraSuelo;
    public LayerMask mascaraSuelo1;
    public LayerMask mascaraSubsuelo;
    public LayerMask mascaraBloque;
    Vector3 vector;
    public Vector3 vector1;
    public bool checkCollision, checkCollisionSubsuelo, checkCollisionTarget1, checkCollisionTarget4;
    public bool check1, check2, check3, check4, check5, check6, check7;
    public GameObject esferita;

    /// <summary>
    /// True from pick-up until the first doProcessMove frame whose ray meets the map; that frame
    /// records the cursor-to-plane offset instead of moving by it.
    /// </summary>
    private bool faseA; 

    /// <summary>
    /// orix, oriy, oriz hold the offset from the map hit point to the guide plane, plus 35 in y,
    /// taken on the faseA frame; later frames add it to the clamped hit so the block keeps the same
    /// position relative to the cursor.
    /// </summary>
    private float orix, oriy, oriz, variablex, variablez;
    public float variax, variay, variaz;
    /// <summary>
    /// Pixel offsets added to the mouse position before the drag ray is cast; with the defaults
    /// (varx -20, vary 20) the ray starts 20 px left of and 20 px above the cursor.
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
    public float hitx2, hity2, hitz2;
    public float posiX, posiY, posiZ;
    public float arribay;
    /// <summary>
    /// True while the drag ray misses everything; only the first miss copies variax, variay, variaz
    /// into posiX, posiY, posiZ.
    /// </summary>
    public bool salida;
    public int contadorDown;
    public int contadorUp;
    public int contadorDragging;
    /// <summary>
    /// Lets doFijarPieza record its start point and diferenciaInicial on the first settling frame
    /// only; set back to true when settling ends.
    /// </summary>
    public bool inicioFijacion = true;
    public bool checka1, checka2, checka3, checka4, checka5, checka6;
    public int capa;
    /// <summary>
    /// hitx has only this lower clamp, while hitz is held in [minZ, 100]; minX2 and minZ2 are lower
    /// clamps for the cell position, whose upper clamp is 80.
    /// </summary>
    public float minX = -20f;
    public float minX2;
    public float minZ = -20f;
    public float minZ2;
    public bool checkSuelo1;
    public bool checkPieza;
    public bool fijarPieza;
    public Vector3 puntoFinal, puntoComienzoFijacion;
    /// <summary>
    /// Settling is tracked in y only: diferencia is the current height above puntoFinal, and the
    /// two factors scale diferenciaInicial into the heights at which the spheres come back and at
    /// which the block snaps.
    /// </summary>
    public float diferenciaInicial, diferencia, porcentajeDiferencia, porcentajeDiferencia1, factorDiferencia, factorDiferencia1;
    public int contadorFijar;
    public static bool parada;
    private int contador2;
    private int contador3;
    /// <summary>
    /// Extra height added during a drag, 10 for each frame in which a corner probe meets another
    /// block; reset only by the next press.
    /// </summary>
    private float arriba;
    private float time1;
    private string SoundBlock = "SoundBlock";
    private bool planoG;
    private float inicioGuiax, inicioGuiay,inicioGuiaz, inicioTargetx, inicioTargety, inicioTargetz;
    private AudioManager audioManager;
    /// <summary>
    /// Progress flags: point1 on pick-up, point2 once the drag ray meets the map, point3 while
    /// settling, point4 on drop; dotest clears them 4 s after a drop.
    /// </summary>
    public bool point1;
    public bool point2;
    public bool point3;
    public bool point4;
    public bool point5;
    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;
        checkSuelo1 = false;
        checkPieza = false;
        contadorDown = 0;
        contadorUp = 0;
        contadorDragging = 0;
        contador2 = 0;
        contador3 = 0;
        inicioFijacion = true;
        fijarPieza = false;
        // Static and set by every MoveBloque in Start, so any instance re-enables movement for all
        // of them.
        ControladorJuego.piezasMovibles = true;
    }
    void Update()
    {
        HandleMouseSwipe();


    }
    /// <summary>
    /// Same sequence as HandleMouseSwipe, driven by the first touch's Began and Ended phases
    /// instead of the mouse button.
    /// </summary>
    void HandleMobileSwipe()
    {
   if (ControladorJuego.piezasMovibles)
	 {
        if ( (!fijarPieza) && ((Input.touchCount > 0) ))
        {
            
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                doProcess1();
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                doEnd();
            }
        }
        if (fijarPieza)
        {
            doFijarPieza();
        }
        if (isMouseDragging)
        {
            contador2++;
            contadorDragging++;
            doProcessMove();

        }
    }
   }

   /// <summary>
   /// Order matters within one frame: a press sets isMouseDragging, so doProcessMove runs in that
   /// same frame with faseA set; a release sets fijarPieza, so doFijarPieza also runs in that
   /// frame.
   /// </summary>
   void HandleMouseSwipe()
   {
   if (ControladorJuego.piezasMovibles)
	 {
        
   // Press and release are ignored while a dropped block is still settling, so no new pick can
   // start mid-settle.
   if (!fijarPieza)
    {
        if (Input.GetMouseButtonDown(0))
        {
           doProcess1();
            
        }
        if (Input.GetMouseButtonUp(0))
        {
            doEnd();
        }
   }
        if (fijarPieza)
        {
            doFijarPieza();
        }
        if (isMouseDragging)
        {
            contador2++;
            contadorDragging++;
            doProcessMove();

        }
    }
   }

    /// <summary>
    /// Resets arriba and contadorFijar on every press, even one that picks nothing; on a miss
    /// getTarget becomes null and no drag starts.
    /// </summary>
    public void  doProcess1() 
    {
        arriba = 0f;
        contadorFijar = 0;
        getTarget = ReturnClickedObject(out RaycastHit hit1);
            if (getTarget != null)
            {
		      // The 4.2 matches the offset doEnd adds back when it turns planoGuia's position into
		      // puntoFinal.
		      planoGuia.transform.position = new Vector3(getTarget.transform.parent.position.x, getTarget.transform.parent.position.y - 4.2f, getTarget.transform.parent.position.z);
			  planoGuia.SetActive(true);
			  point1 = true;
			  point2 = false;
			  point3 = false;
			  point4 = false;
			  point5 = false;
                MoveBloque.MoviendoBloque = true;
                MoviendoBloqueTest = true;
            contadorDown = contadorDown + 1;
                faseA = true;
                    cogeObjeto = true;
                    isMouseDragging = true;
                    doBloquearCascadasTarget();
            }

    }

     /// <summary>
     /// Ends the drag on release: the block returns from layer 2 to "bloque" so it can be picked
     /// again, and settling starts toward planoGuia plus 4.2 in y. With no target, only the drag
     /// state and the counter change.
     /// </summary>
     public void  doEnd() 
     {
            isMouseDragging = false;
            faseA = false;
            contadorUp++;
		  if (getTarget != null)
		  {
			  point4 = true;
			  getTarget.layer = LayerMask.NameToLayer("bloque");
			  puntoFinal = new Vector3(planoGuia.transform.position.x, planoGuia.transform.position.y + 4.2f, planoGuia.transform.position.z);
			  fijarPieza = true;
			  objetoCambiado = true;
			  cambiado = objetoCambiado;
			  // Invoke by method name; dotest clears the progress flags 4 s later, whether or not
			  // settling has finished.
			  Invoke("dotest", 4f);
         }
    }

    public void dotest()
    {
	  point1 = false;
	  point2 = false;
	  point3 = false;
	  point4 = false;
	  point5 = false;
    }
     

     

    /// <summary>
    /// Eases the parent toward puntoFinal each frame and finishes at two height thresholds.
    /// Example: a block 30.8 above puntoFinal, with factorDiferencia 0.5 and factorDiferencia1
    /// 0.05, shows its spheres again and plays the sound on every frame once it is within 15.4, and
    /// snaps once within 1.54. With diferenciaInicial 0, both tests pass on the first frame and the
    /// block snaps at once.
    /// </summary>
    public void doFijarPieza() {


		if (getTarget != null)
		{
		point3 = true;
		if (inicioFijacion)
		{
			puntoComienzoFijacion = getTarget.transform.parent.position;
			diferenciaInicial = puntoComienzoFijacion.y - puntoFinal.y;
			inicioFijacion = false;
		}
		// t = smoothSpeed * deltaTime, about 17% of the remaining gap per frame at 10.5 and 60
		// fps, so the block slows as it nears; Lerp clamps t to 1, so a very long frame lands it
		// on puntoFinal.
		getTarget.transform.parent.position = Vector3.Lerp(getTarget.transform.parent.position, puntoFinal, smoothSpeed * Time.deltaTime);
		contadorFijar++;
		if (parada)
		{
			parada = false;
		}
		diferencia = getTarget.transform.parent.position.y - puntoFinal.y;
		porcentajeDiferencia = diferenciaInicial * factorDiferencia;
		porcentajeDiferencia1 = diferenciaInicial * factorDiferencia1;
		if (diferencia <= porcentajeDiferencia)
		{
			doDesbloquearCascadasTarget();
			
		
			audioManager.PlaySound(SoundBlock);
		}
		if (diferencia <= porcentajeDiferencia1)
		{
			// The snap also fixes x and z, since only height is compared above.
			getTarget.transform.parent.position = puntoFinal;
			fijarPieza = false;
			MoveBloque.MoviendoBloque = false;
            MoviendoBloqueTest = false;
			planoGuia.SetActive(false);
			inicioFijacion = true;
		}
		}
    }
    /// <summary>
    /// The ray from the shifted cursor must meet a "Map" collider. Its clamped hit point drives the
    /// block, while the hit tile's own position is lifted over ground and used as the drop marker.
    /// A ray that meets some other collider leaves everything still; one that meets nothing pins
    /// the block to the last hit plus the offset.
    /// </summary>
    public void  doProcessMove() {
        RaycastHit hit1;
        Vector2 mousePos;
        mousePos = new Vector2(Input.mousePosition.x+varx, Input.mousePosition.y+vary);
        Ray ray1 = Camera.main.ScreenPointToRay(mousePos);
      
        if (Physics.Raycast(ray1, out hit1)) {
            checka6 = false;

            if (hit1.collider.gameObject.tag == "Map")
            {
                checka5 = false;
                esferaGuia.transform.position = hit1.point;
                if (salida)
                {
                    variax = posiX;
                    variay = posiY;
                    variaz = posiZ;
                    salida = false;
                }
                point2 = true;
                target1 = hit1.collider.gameObject;
                hitPosition = hit1.point;
                hitx2 = hit1.point.x;
                hity2 = hit1.point.y;
                hitz2 = hit1.point.z;
 
                hity = hit1.point.y;
                // hity is left unclamped.
                if (hit1.point.x < minX)
                {
                    hitx = minX;
                }
                else
                {
                    hitx = hit1.point.x;
                }

                hitz = hit1.point.z;
                if (hit1.point.z < minZ)
                {
                    hitz = minZ;
                }
                if (hit1.point.z > 100)
                {
                    hitz = 100;
                }
                // The cell comes from the tile's transform, not from the hit point, so the marker
                // lands on the tile's origin wherever on the tile the cursor is.
                variax = target1.transform.position.x;
                if (target1.transform.position.x < minX2)
                {
                    variax = minX2;
                }
                if (target1.transform.position.x > 80)
                {
                    variax = 80;
                }
                variay = target1.transform.position.y;
                variaz = target1.transform.position.z;
                if (target1.transform.position.z < minZ2)
                {
                    variaz = minZ2;
                }
                if (target1.transform.position.z > 80)
                {
                    variaz = 80;
                }
                doCheckTarget1();
                // checkSuelo1 must be cleared before doCheckTarget3, which can only set it; that
                // probe uses variay after doCheckTarget1 has raised it.
                checkSuelo1 = false;
                doCheckTarget3();
                capa = hit1.collider.gameObject.layer;
                // planoGuia moves only for a cell that is not Suelo1 (by hit layer or by probe)
                // and lies below y 53. Otherwise planoGuia1 moves and planoGuia keeps its last
                // position, so a release there drops the block on the last valid cell.
                if (capa != LayerMask.NameToLayer("Suelo1"))
                {
                    checka1 = true;
                    if (!checkSuelo1)
                    {
                        checka2 = false;
                        if (variay < 53f)
                        {
                            planoG = true;
                            planoGuia.transform.position = new Vector3(variax, variay, variaz);
                        }
                        else
                        {
                            checka2 = true;
                            planoG = false;
                            planoGuia1.transform.position = new Vector3(variax, variay, variaz);

                        }
                    }
                    else
                    {
                        checka2 = true;
                        planoG = false;
                        planoGuia1.transform.position = new Vector3(variax, variay, variaz);

                    }
                }
                else
                {
                    checka1 = false;
                    checka2 = false;
                    planoG = false;
                    planoGuia1.transform.position = new Vector3(variax, variay, variaz);
                }

                // The ease target always uses planoGuia, but the offset is taken from whichever
                // plane moved this frame. Example: plane at (40, 0, 60) and hit at (43, 0, 57)
                // give an offset of (-3, 35, 3); a later hit at (50, 2, 57) then aims at (47, 37,
                // 60) plus arriba.
                if (faseA)
                {
                    checka4 = true;
                hitPosition2 = new Vector3(planoGuia.transform.position.x, planoGuia.transform.position.y + 35f, planoGuia.transform.position.z);
                    hitPosition3 = getTarget.transform.parent.position;
                    getTarget.transform.parent.position = Vector3.Lerp(hitPosition3, hitPosition2, smoothSpeed1 * Time.deltaTime);

                    if (planoG)
                    {
                        checka3 = true;
                        orix = planoGuia.transform.position.x - hit1.point.x;
                        oriy = planoGuia.transform.position.y - hit1.point.y + 35f;
                        oriz = planoGuia.transform.position.z - hit1.point.z;
                    }
                    else
                    {
                        checka3 = false;
                        orix = planoGuia1.transform.position.x - hit1.point.x;
                        oriy = planoGuia1.transform.position.y - hit1.point.y + 35f;
                        oriz = planoGuia1.transform.position.z - hit1.point.z;
                    }
                    faseA = false;
                   
                }
                else
                {
                    checka4 = false;
                    checkPieza = false;
                    
                    // The corner probes test where the block is headed, current arriba included;
                    // each frame one of them meets a block, arriba grows by 10, so the block
                    // climbs until the corners are clear and stays that high for the rest of the
                    // drag.
                    doCheckCollisionPieza();
                    if (checkPieza)
                    {
                        arriba = arriba + 10f;
                    }
                    hitPosition1 = new Vector3(hitx + orix, hity + oriy + arriba, hitz + oriz);
                    getTarget.transform.parent.position = Vector3.Lerp(getTarget.transform.parent.position, hitPosition1, smoothSpeed1 * Time.deltaTime);
                }
            }
            else
            {
                checka5 = true;

            }
        }
        else

        {
            // Ray met nothing: the block is set straight onto the last clamped hit plus the
            // offset, with no easing and without arriba.
            checka6 = true;
            if (!salida)
            {
                posiX = variax;
                posiY = variay;
                posiZ = variaz;
            }
            salida = true;
         
            ratonx = Input.mousePosition.x;
            ratonY = Input.mousePosition.y;
            hitPosition1 = new Vector3(hitx + orix, hity + oriy, hitz + oriz);
            getTarget.transform.parent.position = hitPosition1;
        }
        ratonx = Input.mousePosition.x;
        ratonY = Input.mousePosition.y;
    }


    /// <summary>
    /// Probes a sphere bajaRayo below the last map hit against mascaraSubsuelo and leaves the
    /// result in checkCollisionSubsuelo.
    /// </summary>
    public void doCheckSubsuelo()
    {

        vector = new Vector3(hitPosition.x, hitPosition.y - bajaRayo, hitPosition.z);
        checkCollisionSubsuelo = Physics.CheckSphere(vector, sphereRadius, mascaraSubsuelo);

    }
    /// <summary>
    /// Lifts the cell over ground stacked on it: each probe at variay + subeRayo that overlaps
    /// mascaraSuelo raises variay by arribay and tests again, stopping at the first free level.
    /// With seven probes the lift is at most 7 × arribay; for example, arribay 10 with two occupied
    /// levels raises variay by 20.
    /// </summary>
    public void doCheckTarget1()
    {

        vector = new Vector3(variax, variay + subeRayo, variaz);
        checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
        if (checkCollisionTarget1)
        {
            variay = variay + arribay;
            vector = new Vector3(variax, variay + subeRayo, variaz);
            checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
            if (checkCollisionTarget1)
            {
                variay = variay + arribay;
                vector = new Vector3(variax, variay + subeRayo, variaz);
                checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
                if (checkCollisionTarget1)
                {
                    variay = variay + arribay;
                    vector = new Vector3(variax, variay + subeRayo, variaz);
                    checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
                    if (checkCollisionTarget1)
                    {
                        variay = variay + arribay;
                        vector = new Vector3(variax, variay + subeRayo, variaz);
                        checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
                        if (checkCollisionTarget1)
                        {
                            variay = variay + arribay;
                            vector = new Vector3(variax, variay + subeRayo, variaz);
                            checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
                            if (checkCollisionTarget1)
                            {
                                variay = variay + arribay;
                                vector = new Vector3(variax, variay + subeRayo, variaz);
                                checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo);
                                if (checkCollisionTarget1)
                                {
                                    variay = variay + arribay;
                                }
                            }
                        }
                    }

                }

            }
        }

    }


    /// <summary>
    /// Reuses checkCollisionTarget1 for a probe against mascaraSuelo1 at the lifted height,
    /// overwriting doCheckTarget1's result; a hit sets checkSuelo1, and a miss leaves it as it was.
    /// </summary>
    public void doCheckTarget3()
    {

        vector = new Vector3(variax, variay + subeRayo, variaz);
        checkCollisionTarget1 = Physics.CheckSphere(vector, sphereRadius, mascaraSuelo1);
        if (checkCollisionTarget1)
        {
            checkSuelo1 = true;
        }

    }



    /// <summary>
    /// Tests the corners at ±10 in x and z in a fixed order and stops at the first overlap; it only
    /// ever sets checkPieza, so the caller clears it first.
    /// </summary>
    public void doCheckCollisionPieza()
    {

        float vax = -10f;
        float vaz = 10f;
        doCheckColl(vax,vaz);
        if (checkCollisionTarget4)
        {
            checkPieza = true;
        }
        else
        {
            vax = 10f;
            vaz = 10f;
            doCheckColl(vax, vaz);
            if (checkCollisionTarget4)
            {
                checkPieza = true;
            }
            else
            {
                vax = -10f;
                vaz = -10f;
                doCheckColl(vax, vaz);
                if (checkCollisionTarget4)
                {
                    checkPieza = true;
                }
                else
                {
                    vax = 10f;
                    vaz = -10f;
                    doCheckColl(vax, vaz);
                    if (checkCollisionTarget4)
                    {
                        checkPieza = true;
                    }
                }
            }
            
        }

    }





    /// <summary>
    /// Probe point = clamped hit + stored offset + arriba + corner shift; esferita is placed there,
    /// and the overlap with mascaraBloque goes to checkCollisionTarget4.
    /// </summary>
    public void doCheckColl(float vax, float vaz)
    {
        vector1 = new Vector3(hitx + orix + vax, hity + oriy + arriba, hitz + oriz + vaz);
        esferita.transform.position = vector1;
        checkCollisionTarget4 = Physics.CheckSphere(vector1, sphereRadius, mascaraBloque);
    }

    /// <summary>
    /// Returns the clicked object only if it is on the "bloque" layer and nothing in mascara
    /// overlaps a sphere distancia above its position. The chosen object moves to layer 2, Unity's
    /// built-in Ignore Raycast layer, so the drag rays pass through it until doEnd restores
    /// "bloque". Otherwise returns null.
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
                    contador3++;
                    target = hit.collider.gameObject;
                    target.layer = 2;
                }

            }
        }
        return target;
    }



	/// <summary>
	/// Hides the "esferas" child of every child of the picked object's parent; where Transform.Find
	/// returns null, the .gameObject access throws and the empty catch skips that child.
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
			  {}
		  }	
	}
	/// <summary>
	/// Called from doFijarPieza once the settling block is close enough; shows the same "esferas"
	/// children again.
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
			  {}
		  }	
	}
}
