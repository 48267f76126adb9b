/*
 * Turns a camera pivot about the vertical axis with touch drags that begin on an object in the
 * "entrada" layer, and on a quick flick sets a target yaw 90 degrees further, toward which the
 * pivot then eases. Update runs the touch handler only while MoveBloque.MoviendoBloque is false. A
 * Began that hits the layer arms the gesture by setting areaCorrecta and clearing finished. Moved
 * frames add yaw directly, and Ended computes a force that may call GirarIzquierda or
 * GirarDerecha, which shift rotationFinal. After release the yaw is blended toward rotationFinal
 * every frame until a new gesture starts on the layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SwipeHandler2 : MonoBehaviour
{

    /// <summary>
    /// Its eulerAngles are rewritten with x and z forced to 0, so only yaw survives the first turn.
    /// </summary>
    public Transform EsferaCamera;
    public bool handleSwipes = true;
    public bool handleFlicks = true;
    public float requiredForceForFlick = 7;
    public bool lockToClosest = true;
    public float maxForce = 15;
    public Vector3 posicionInicial;
    public Vector3 posicionFinal;
    /// <summary>
    /// True from an accepted press until release; while true the settle step is skipped.
    /// </summary>
    public bool hayClick;
    public float smoothSpeed;
    public enum FlickType { Inertia, MoveOne }
    public FlickType flickType;
    /// <summary>
    /// Yaw in degrees added by the last drag step.
    /// </summary>
    public float degree;

    /// <summary>
    /// Static flag set by each 90-degree step; nothing in this class resets it.
    /// </summary>
    public static bool girado = false;
    /// <summary>
    /// Degrees per unit of drag value, used by both the touch and the mouse drag.
    /// </summary>
    public float multiplicador;

    public Vector3 rotationInicial;
    /// <summary>
    /// Target yaw; only y is used, and it moves by 90 per flick without being wrapped to 0-360.
    /// </summary>
    public Vector3 rotationFinal;
    public GameObject getAreaRotation;
    /// <summary>
    /// Set by each press according to whether the ray hit the layer; the phase checks below run
    /// only while it is true.
    /// </summary>
    public bool areaCorrecta;
    private int layer_mask;
    private bool inicio;
    private float diferenciaInicial;
    private float diferencia;
    public float porcentajeDiferencia;
    private bool permitirClick;
    private float nextFire;
    /// <summary>
    /// Keeps a new Began from being accepted until the last gesture reached Stationary, Canceled or
    /// Ended.
    /// </summary>
    private bool finished = true;

    public bool isSwiping1
    {
        get { return SW  || length != 0; }
    }


    private Vector3 finalPosition;
    private Vector3 startpos;
    private Vector3 endpos;
    private Vector3 oldpos;
    /// <summary>
    /// Written only at press and release; the drag step uses a local of the same name.
    /// </summary>
    private float length;
    private float startTime;
    private float mouseMove1;
    private float force;

    private bool SW;

    void Start()
    {
        
        finished = true;
        inicio = true;
        permitirClick = true;
        rotationInicial = EsferaCamera.transform.eulerAngles;
        // The target starts at yaw 0, not at the pivot's current yaw, so the first settle turns
        // toward 0 plus any flick steps.
        rotationFinal = new Vector3(0, 0, 0);

        degree = 0;
        
            // Used by the raycast so only colliders in this layer can start a gesture.
            layer_mask = LayerMask.GetMask("entrada");
        

    }
    void Update()
    {
        // While a block is being moved, no touch is read and no settle step runs, so the pivot
        // holds its yaw.
        if(MoveBloque.MoviendoBloque == false)
        {

            HandleMobileSwipe();
        }
    

    }
    void HandleMobileSwipe()
    {
        // With two or more fingers the phases are ignored, but the settle step at the end still
        // runs.
        if (permitirClick && Input.touchCount ==1)
        {
            if (finished)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    // The ray comes from Input.mousePosition inside ReturnClickedObject1, not from
                    // this touch's position.
                    getAreaRotation = ReturnClickedObject1(out hit);
                    if (getAreaRotation != null)
                    {
                        areaCorrecta = true;
                        finished = false;
                        startTime = Time.time;
                        finalPosition = Vector3.zero;
                        length = 0;

                        SW = false;
                        inicio = true;
                        Vector2 referencePosition = Input.GetTouch(0).position;
                        startpos = new Vector3(referencePosition.x, 0, referencePosition.y);

                        oldpos = startpos;
                        rotationInicial = EsferaCamera.transform.eulerAngles;
                        hayClick = true;
                    }
                    else
                    {
                        areaCorrecta = false;
                    }

                }
            }
            if (areaCorrecta)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    SW = true;
                    Vector2 referencePosition = Input.GetTouch(0).position;
                    Vector3 newpos = new Vector3(referencePosition.x, 0, referencePosition.y);

                    if (handleSwipes && (newpos.x != oldpos.x))
                    {

                        Vector3 difference = newpos - oldpos;
                        // Same scaling as a strip drag, turned into degrees: 100 px leftward in a
                        // 0.02 s frame gives 0.16, and with multiplicador 50 the yaw drops by 8
                        // degrees.
                        float length = (difference.x < 0) ? difference.magnitude * Time.deltaTime : -1 * (difference.magnitude * Time.deltaTime);
                        length *= 0.2f;
                        float newx = length * 0.4f;
                        degree = -(newx * multiplicador);
                    EsferaCamera.eulerAngles = new Vector3(0, (EsferaCamera.eulerAngles.y + degree), 0);
                }

                    oldpos = newpos;


                }
                // While the finger rests, hayClick is still true, so the pivot holds the dragged
                // yaw; a later Moved still turns it, because areaCorrecta stays true.
                if (Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    SW = false;
                    finished = true;

                }
                if (Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    // No flick, and no Ended follows: the view settles as after a release.
                    SW = true;
                    hayClick = false;
                    finished = true;

                }
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if (SW)
                    {
                        if (handleFlicks)
                        {
                            hayClick = false;
                            Vector2 referencePosition = Input.GetTouch(0).position;
                            endpos = new Vector3(referencePosition.x, 0, referencePosition.y);
                            finalPosition = endpos - startpos;
                            // Over the whole press, a leftward release is negative, and a negative
                            // length calls GirarIzquierda.
                            length = (finalPosition.x < 0) ? -1 * (finalPosition.magnitude * Time.deltaTime) : finalPosition.magnitude * Time.deltaTime;
                            length *= 0.35f;

                            // Example: 300 px left in 0.2 s at deltaTime 0.016 gives -4.8 * 0.35 =
                            // -1.68, then / 0.2 = -8.4; with a threshold of 7 the target yaw drops
                            // by 90.
                            float force = length / (Time.time - startTime);
                            force = Mathf.Clamp(force, -maxForce, maxForce);

                            if (handleFlicks && (Mathf.Abs(force) > requiredForceForFlick))
                            {
                                if (flickType != FlickType.Inertia)
                                {
                                    if (length < 0)
                                    {
                                        GirarIzquierda();
                                    }
                                    else
                                    {
                                        GirarDerecha();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Released after a pause: no flick, but the view settles all the same.
                        hayClick = false;
                        SW = true;
                    }
                    // Marks the gesture done so the next Began can be accepted.
                    finished = true;
                }
            }
            
        }
        // LerpAngle takes the short way across 0/360. This runs after a release until the next
        // Began clears `SW`, and it undoes any free drag that was not a flick.
        if (SW& !hayClick)
        {
            EsferaCamera.eulerAngles = new Vector3(0, Mathf.LerpAngle(EsferaCamera.eulerAngles.y, rotationFinal.y, smoothSpeed * Time.deltaTime), 0);
        }
    }

    /// <summary>
    /// Mouse counterpart: a press on the layer arms the gesture, the release runs the flick check,
    /// and in between the pivot yaws by the Helper.GetMouseAxis value times multiplicador. A
    /// leftward release gives a positive length here, and a positive length calls GirarIzquierda,
    /// so directions match the touch path. The settle step runs only while areaCorrecta is true.
    /// </summary>
    void HandleMouseSwipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            getAreaRotation = ReturnClickedObject1(out hit);
            if (getAreaRotation != null)
            {
                areaCorrecta = true;
                startTime = Time.time;
                finalPosition = Vector3.zero;
                length = 0;

                Vector2 referencePosition = Input.mousePosition;
                startpos = new Vector3(referencePosition.x, 0, referencePosition.y);
                rotationInicial = EsferaCamera.transform.eulerAngles;

                hayClick = true;
            }
            else
            {
                areaCorrecta = false;
            }
        }
        if (areaCorrecta)
        {
            if (Input.GetMouseButtonUp(0))
            {
                Vector2 referencePosition = Input.mousePosition;

                endpos = new Vector3(referencePosition.x, 0, referencePosition.y);
                finalPosition = endpos - startpos;
                length = (finalPosition.x < 0) ? finalPosition.magnitude * Time.deltaTime : -1 * (finalPosition.magnitude * Time.deltaTime);
                length *= 0.5f;
                force = length / (Time.time - startTime);
                force = Mathf.Clamp(force, -maxForce, maxForce);
                hayClick = false;
                if (handleFlicks && (Mathf.Abs(force) > requiredForceForFlick))
                {
                    if (flickType != FlickType.Inertia)
                    {
                        if (length > 0)
                        {
                            GirarIzquierda();
                        }
                        else
                        {
                            GirarDerecha();
                        }
                    }
                }
            }
            if (!hayClick)
            {

                EsferaCamera.eulerAngles = new Vector3(0, Mathf.LerpAngle(EsferaCamera.eulerAngles.y, rotationFinal.y, smoothSpeed * Time.deltaTime), 0);
            }
            else
            {

                mouseMove1 = Helper.GetMouseAxis(MouseAxis.x);
                if (handleSwipes && Input.GetMouseButton(0) && mouseMove1 != 0)
                {
                    var ratio = mouseMove1 * 1f;
                    var newx = -1 * ratio;

                    // The two negations cancel, so degree is the axis value times multiplicador.
                    degree = -(newx * multiplicador);
                    EsferaCamera.eulerAngles = new Vector3(0, (EsferaCamera.eulerAngles.y + degree), 0);


                }
            }


        }


    }

    /// <summary>
    /// Raises the target yaw by 90; flicks add up, so two quick right flicks from 0 give 180, and
    /// the settle step eases toward it.
    /// </summary>
    public void GirarDerecha()
    {
        rotationFinal.y = rotationFinal.y + 90;
        girado = true;
    }
    /// <summary>
    /// Lowers the target yaw by 90; from 0 that gives -90, which the pivot reaches and reads back
    /// as 270.
    /// </summary>
    public void GirarIzquierda()
    {

        rotationFinal.y = rotationFinal.y - 90;
        girado = true;
    }



    /// <summary>
    /// Casts a ray from the main camera through Input.mousePosition, up to 1000 units, against the
    /// "entrada" layer only, and returns the hit object or null. The layer test repeats the mask,
    /// so any object returned is on that layer.
    /// </summary>
    GameObject ReturnClickedObject1(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000, layer_mask))
        {

            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("entrada"))
            {
                target = hit.collider.gameObject;

            }
        }

        return target;
    }
    /// <summary>
    /// Touch-phase version of HandleMouseSwipe: Began and Ended come from the first touch, but
    /// positions come from Input.mousePosition and dragging still needs Input.GetMouseButton(0). It
    /// reads Input.GetTouch(0) with no count check, so a touch must be present when it is called.
    /// </summary>
    void HandleMobileSwipe2()
    {
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            
                RaycastHit hit;
                getAreaRotation = ReturnClickedObject1(out hit);
                if (getAreaRotation != null)
                {
                    areaCorrecta = true;
                    startTime = Time.time;
                    finalPosition = Vector3.zero;
                    length = 0;

                    Vector2 referencePosition = Input.mousePosition;
                    startpos = new Vector3(referencePosition.x, 0, referencePosition.y);
                    rotationInicial = EsferaCamera.transform.eulerAngles;

                    hayClick = true;
                }
                else
                {
                    areaCorrecta = false;
                }
            

        }
        if (areaCorrecta)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Vector2 referencePosition = Input.mousePosition;

                endpos = new Vector3(referencePosition.x, 0, referencePosition.y);
                finalPosition = endpos - startpos;
                // Same sign rule as the mouse path: leftward is positive and calls GirarIzquierda.
                length = (finalPosition.x < 0) ? finalPosition.magnitude * Time.deltaTime : -1 * (finalPosition.magnitude * Time.deltaTime);
                length *= 0.5f;
                force = length / (Time.time - startTime);
                force = Mathf.Clamp(force, -maxForce, maxForce);
                hayClick = false;
                if (handleFlicks && (Mathf.Abs(force) > requiredForceForFlick))
                {
                    if (flickType != FlickType.Inertia)
                    {
                        if (length > 0)
                        {
                            GirarIzquierda();
                        }
                        else
                        {
                            GirarDerecha();
                        }
                    }
                }
            }
            if (!hayClick)
            {

                EsferaCamera.eulerAngles = new Vector3(0, Mathf.LerpAngle(EsferaCamera.eulerAngles.y, rotationFinal.y, smoothSpeed * Time.deltaTime), 0);
            }
            else
            {

                mouseMove1 = Helper.GetMouseAxis(MouseAxis.x);
                if (handleSwipes && Input.GetMouseButton(0) && mouseMove1 != 0)
                {
                    var ratio = mouseMove1 * 1f;
                    var newx = -1 * ratio;

                    degree = -(newx * multiplicador);
                    EsferaCamera.eulerAngles = new Vector3(0, (EsferaCamera.eulerAngles.y + degree), 0);


                }
            }


        }

    }
}
