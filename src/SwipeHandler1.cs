/*
 * Moves a horizontal strip of panels with touch drags and snaps it one panel left or right on a
 * quick flick, keeping the current panel index in the static UIManagerSelScript.ventana. Start
 * measures the gap between two sample panels, then places the strip on the panel worked out from
 * the saved progress of the current part. Each frame HandleMobileSwipe drags the strip directly
 * while the finger moves. On release, a fast enough swipe calls MoverIzquierda or MoverDerecha,
 * which change ventana and set posicionFinal, and the strip then eases toward that target. Panel n
 * sits at x = -distPaneles * (n - 1).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SwipeHandler1 : MonoBehaviour
{

    /// <summary>
    /// The container moved along x; its world x is set from the panel index, with panel 1 at x 0.
    /// </summary>
    public Transform paneles;
    /// <summary>
    /// Two neighbouring panels whose x gap sets distPaneles, the step between panel positions.
    /// </summary>
    public Transform panel1;
    public Transform panel2;
    public bool handleSwipes = true;
    public bool handleFlicks = true;
    /// <summary>
    /// Compared with the absolute force after clamping, so with maxForce 15 a threshold above 15
    /// can never be met.
    /// </summary>
    public float requiredForceForFlick = 7;
    public bool lockToClosest = true;
    public float maxForce = 15;
    /// <summary>
    /// Strip position when the touch began; only its y and z are reused, for the snap target.
    /// </summary>
    public Vector3 posicionInicial;
    public Vector3 posicionFinal;
    /// <summary>
    /// True from touch Began until a release that goes through the flick check; while true the
    /// easing step is skipped.
    /// </summary>
    public bool hayClick;
    /// <summary>
    /// Each frame the strip closes smoothSpeed * deltaTime of its remaining gap to the target, so 0
    /// freezes it.
    /// </summary>
    public float smoothSpeed;
    public float distPaneles;
    public float ventanita;

    /// <summary>
    /// Any value other than Inertia makes a flick snap by one panel; Inertia leaves the target
    /// unchanged.
    /// </summary>
    public enum FlickType { Inertia, MoveOne }
    public FlickType flickType;



    /// <summary>
    /// True while the finger is moving, and also after a flick-checked release until the next Began
    /// resets length to 0.
    /// </summary>
    public bool isSwiping
    {
        get { return SW || length != 0; }
    }


    private Vector3 finalPosition;
    private Vector3 startpos;
    private Vector3 endpos;
    private Vector3 oldpos;
    /// <summary>
    /// Signed swipe amount from the last release, negative for a leftward swipe; the per-frame drag
    /// uses a local of the same name and leaves this field alone.
    /// </summary>
    public float length;
    public float startTime;
    public float mouseMove;
    public float force;

    /// <summary>
    /// Set by a Moved frame and cleared by Began, Stationary and Canceled; it stays true after
    /// Ended, so the easing keeps running.
    /// </summary>
    private bool SW;
    private int panel;

    void Start()
    {
        // Taken from world positions at start, so the panels must already be laid out; every panel
        // position below is a multiple of this gap.
        distPaneles = panel2.transform.position.x - panel1.transform.position.x;
        InicioPaneles();
    }
    void Update()
    {
        HandleMobileSwipe();
    }
    /// <summary>
    /// Reads only the first touch and tests its phase against each case in turn; the easing step at
    /// the end runs every frame, touch or not.
    /// </summary>
    void HandleMobileSwipe()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // A new touch clears the last release's length and SW, which also stops any easing
                // still in progress.
                startTime = Time.time;
                finalPosition = Vector3.zero;
                length = 0;

                SW = false;
                Vector2 referencePosition = Input.GetTouch(0).position;
                // Screen y goes into z so x stays the horizontal axis; the magnitudes below
                // therefore include vertical finger motion too.
                startpos = new Vector3(referencePosition.x, 0, referencePosition.y);
                
                oldpos = startpos;
                posicionInicial = paneles.position;
                hayClick = true;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                SW = true;
                Vector2 referencePosition = Input.GetTouch(0).position;
                Vector3 newpos = new Vector3(referencePosition.x, 0, referencePosition.y);

                if (handleSwipes && (newpos.x != oldpos.x))
                {
                    Vector3 difference = newpos - oldpos;
                    // Leftward finger motion gives a positive value and moves the strip left.
                    // Example: 100 px left in a 0.02 s frame gives 100 * 0.02 = 2, times 0.2 =
                    // 0.4, times 0.4 = 0.16, so x drops by 0.16.
                    float length = (difference.x < 0) ? difference.magnitude* Time.deltaTime : -1 * (difference.magnitude* Time.deltaTime);
                    length *= 0.2f;
                    float newx = length * 0.4f;
               
                    paneles.position = new Vector3(paneles.position.x - newx, paneles.position.y, paneles.position.z);
                }
                
                // Updated on every Moved frame, so each step uses only the motion since the
                // previous one.
                oldpos = newpos;
                
               
            }
            // A pause clears SW, so a release straight after it skips the flick check and leaves
            // hayClick true: no easing runs and the strip stays where it was dragged until the
            // next gesture.
            if (Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                SW = false;
               
            }
            if (Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                SW = false;
            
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
                        // Uses the whole press-to-release displacement; here a leftward swipe is
                        // negative, the opposite sign of the drag step above.
                        length = (finalPosition.x < 0) ? -1 * (finalPosition.magnitude * Time.deltaTime) : finalPosition.magnitude * Time.deltaTime;
                        length *= 0.35f;
                        // Dividing by the press duration makes quick swipes strong. Example: 300
                        // px left over 0.2 s with deltaTime 0.016 gives -4.8, times 0.35 = -1.68,
                        // over 0.2 = -8.4, which beats a threshold of 7 and calls MoverIzquierda.
                        // The value also scales with the frame's deltaTime.
                        float force = length / (Time.time - startTime);
                        force = Mathf.Clamp(force, -maxForce, maxForce);

                        if (handleFlicks && (Mathf.Abs(force) > requiredForceForFlick))
                        {
                            if (flickType != FlickType.Inertia)
                            {
                                // A leftward swipe advances to the next panel.
                                if (length < 0)
                                {
                                    MoverIzquierda();
                                }
                                else
                                {
                                    MoverDerecha();
                                }
                            }
                        }
                    }
                }
            }
            
        }
        // After a release this keeps easing toward posicionFinal until the next Began clears SW. A
        // release that is not a flick leaves the target on the current panel, so the strip slides
        // back.
        if (SW  & !hayClick)
        {
            paneles.position = Vector3.Lerp(paneles.position, posicionFinal, smoothSpeed * Time.deltaTime);
        }

    }


    /// <summary>
    /// Mouse counterpart of HandleMobileSwipe: button down and up play the roles of Began and
    /// Ended, and while the button is held the strip follows the axis value from
    /// Helper.GetMouseAxis.
    /// </summary>
    void HandleMouseSwipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startTime = Time.time;
            finalPosition = Vector3.zero;
            length = 0;

            Vector2 referencePosition = Input.mousePosition;
            startpos = new Vector3(referencePosition.x, 0, referencePosition.y);
            
            posicionInicial = paneles.position;
            hayClick = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector2 referencePosition = Input.mousePosition;

            endpos = new Vector3(referencePosition.x, 0, referencePosition.y);
            finalPosition = endpos - startpos;
            // Signs are flipped from the touch release: a leftward drag gives a positive length,
            // and a positive length advances, so both paths move the same way.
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
                        MoverIzquierda();
                    }
                    else
                    {
                        MoverDerecha();
                    }
                }
            }
        }
        // Eases whenever the button was released; otherwise, while held, the strip's x changes by
        // 0.8 times the axis value, since the two negations cancel.
        if (!hayClick)
        {
            
            paneles.position = Vector3.Lerp(paneles.position, posicionFinal, smoothSpeed * Time.deltaTime);
        }
        else
        {

            mouseMove = Helper.GetMouseAxis(MouseAxis.x);
            if (handleSwipes && Input.GetMouseButton(0) && mouseMove != 0)
            {
                var ratio = mouseMove * 0.8f;
                var newx = -1 * ratio;
                paneles.position = new Vector3(paneles.position.x - newx, paneles.position.y, paneles.position.z);
            }
        }

        
    }

    /// <summary>
    /// Steps back one panel and targets x = -distPaneles * (new ventana - 1). The tests run in
    /// ascending order, so a value lowered by one test never matches a later one: ventana 3 becomes
    /// 2 with target -distPaneles. At panel 1 nothing matches and the target is x 0, so the strip
    /// stays on the first panel.
    /// </summary>
    public void MoverDerecha()
    {
       

        float posx=0;
        if (UIManagerSelScript.ventana == 2)
        {
            posx = 0;
            UIManagerSelScript.ventana = 1;

        }
        if (UIManagerSelScript.ventana == 3)
        {
            posx = - distPaneles;
            UIManagerSelScript.ventana = 2;
        }
        if (UIManagerSelScript.ventana == 4)
        {
            posx = - distPaneles * 2;
            UIManagerSelScript.ventana = 3;
        }
        if (UIManagerSelScript.ventana == 5)
        {
            posx = - distPaneles * 3;
            UIManagerSelScript.ventana = 4;
        }
       
        posicionFinal  = new Vector3(posx,posicionInicial.y, posicionInicial.z);
    }
    /// <summary>
    /// Advances one panel, testing in descending order so a raised value is not matched again:
    /// ventana 2 becomes 3 with target -2 * distPaneles. With ventana 5, or any unmatched value,
    /// the target is the fifth panel at -4 * distPaneles.
    /// </summary>
    public void MoverIzquierda()
    {
        
        float posx = -270;
        posx= -distPaneles * 4;

       
        if (UIManagerSelScript.ventana == 4)
        {
            posx = - distPaneles * 4;
            UIManagerSelScript.ventana = 5;
        }
        if (UIManagerSelScript.ventana == 3)
        {
            posx = - distPaneles * 3;
            UIManagerSelScript.ventana = 4;
        }
        if (UIManagerSelScript.ventana == 2)
        {
            posx = - distPaneles * 2;
            UIManagerSelScript.ventana = 3;
        }
        if (UIManagerSelScript.ventana == 1)
        {
            posx = - distPaneles;
            UIManagerSelScript.ventana = 2;
        }
      
        // Only x changes; y and z come from where the strip was when the touch began.
        posicionFinal = new Vector3(posx, posicionInicial.y, posicionInicial.z);
    }

    /// <summary>
    /// Jumps straight to the saved panel and sets the target to the same spot, so the easing has
    /// nothing to move until a flick.
    /// </summary>
    public void InicioPaneles()
    {
        doPosicionPaneles();
        float posx = 0;
        posx = -distPaneles * (UIManagerSelScript.ventana - 1);
        paneles.position = new Vector3(posx, paneles.position.y, paneles.position.z);
        posicionFinal = paneles.position;
    }
    /// <summary>
    /// Turns the saved highest level of the current part into a panel index: part p spans 50 levels
    /// from a base of 50 * (p - 1), 10 per panel. Example: part 3 with levelMaxP3 = 123 gives 23,
    /// and 23 / 10 + 1 = 3. A missing key returns the base and yields panel 1; parts outside 2 to 9
    /// also yield 1.
    /// </summary>
    public void doPosicionPaneles()
    {
        int level;
        int parteLevel = 0;

        if (UIManagerSelScript0.parte == 2)
        {
            level = PlayerPrefs.GetInt("levelMaxP2", 50);
            parteLevel = level - 50;
        }
        if (UIManagerSelScript0.parte == 3)
        {


            level = PlayerPrefs.GetInt("levelMaxP3", 100);
            parteLevel = level - 100;
        }
        if (UIManagerSelScript0.parte == 4)
        {


            level = PlayerPrefs.GetInt("levelMaxP4", 150);
            parteLevel = level - 150;
        }
        if (UIManagerSelScript0.parte == 5)
        {


            level = PlayerPrefs.GetInt("levelMaxP5", 200);
            parteLevel = level - 200;
        }
        if (UIManagerSelScript0.parte == 6)
        {


            level = PlayerPrefs.GetInt("levelMaxP6", 250);
            parteLevel = level - 250;
        }
        if (UIManagerSelScript0.parte == 7)
        {


            level = PlayerPrefs.GetInt("levelMaxP7", 300);
            parteLevel = level - 300;
        }
        if (UIManagerSelScript0.parte == 8)
        {


            level = PlayerPrefs.GetInt("levelMaxP8", 350);
            parteLevel = level - 350;
        }
        if (UIManagerSelScript0.parte == 9)
        {


            level = PlayerPrefs.GetInt("levelMaxP9", 400);
            parteLevel = level - 400;
        }
        // Integer division maps 0-9 to 1 and 40-49 to 5; 50-59 give 6, which is pulled back to the
        // last panel.
        int nivel = (parteLevel / 10) + 1;
        if (nivel == 6)
        {
            nivel = 5;
        }
        UIManagerSelScript.ventana =  nivel;
    }


}
