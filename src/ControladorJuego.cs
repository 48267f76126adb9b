/*
 * Compares numFuentes with requiredFuentes and, once the target is met, ends the level a single
 * time. It locks pieces, raises the rewarded counter in PlayerPrefs, disables buttons and spawns
 * the completion object, then plays a sound at 4 s and shows the completion box at 5 s. The counts
 * and flags are statics shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControladorJuego : MonoBehaviour
{
    public GameObject objComplete1;

    [SerializeField]
    public static int nivelActual;

    public static bool stopLevel =false;
    public static bool misionComplete = false;
    public static bool levelComplete = false;

    public static int numFuentes=0;
    public static int requiredFuentes=0;

    public int numFuentes1;
    public int requiredFuentes1;

    public GameObject menubutton;
    public GameObject botonSolutions;
    public GameObject lightBulb;
    public GameObject botonNumSol;
    public GameObject botonRestart;
    public Text numSol;
    public GameObject rewardedV;
    public GameObject cajaComplete;

    public GameObject helpRotate;

    private int contadorUpdate;

    public static bool primeraVez = false;

    private AudioManager audioManager;
    private bool primeravez = true;
    private string SonidoFuente = "SonidoFuente";
    private string SonidoCompleted = "SonidoCompleted";
    private string MusicaLevel = "MusicaLevel";

    public static bool chequearFuentes;
    public static bool piezasMovibles = true;

    /// <summary>
    /// Statics outlive scene loads, so each load clears them here; Awake runs before any Start in
    /// the scene.
    /// </summary>
    void Awake()
    {
        stopLevel = false;
        misionComplete = false;
        numFuentes = 0;
        requiredFuentes = 0;
        primeraVez = false;
        chequearFuentes = true;
        piezasMovibles = true;
    }

    void Start()
    {
        piezasMovibles = true;
        audioManager = AudioManager.instance;

        contadorUpdate = 0;

        SwipeHandler2.girado = false;

        // These levels force the rotation help on by clearing helpRotation; on other levels it
        // shows only while the stored value is 0.
        if (nivelActual == 1 || nivelActual == 2 || nivelActual == 7 || nivelActual == 51 || nivelActual == 52 || 
            nivelActual == 401 || nivelActual == 402 || nivelActual == 403 || nivelActual == 251 ||
            nivelActual == 451 || nivelActual == 452)
        {
            PlayerPrefs.SetInt("helpRotation", 0);
        }

        int helpRotation = PlayerPrefs.GetInt("helpRotation", 0);

        if (helpRotation == 0)
        {
            helpRotate.SetActive(true);
        }
        else
        {
            helpRotate.SetActive(false);
        }
    }

        void Update()
    {

        numFuentes1 = numFuentes; //Debug
        requiredFuentes1 = requiredFuentes; //Debug

        if (chequearFuentes)
        {
            // The check runs once every 51 frames: the counter resets to 0 and is then raised to
            // 1, so it needs 51 more frames to pass 50. With both counts still at their Awake
            // value of 0 the test passes, so requiredFuentes has to be set before the first check.
            if (contadorUpdate > 50)
            {
            
                if (!misionComplete && (numFuentes >= requiredFuentes))
                {
                    misionComplete = true;
                }

                // primeraVez limits this to once per scene. It is set even when var_design is not
                // 0, so completion is then skipped for the rest of the scene.
                if (misionComplete && !primeraVez)
                {
                    if (UIManagerSelScript.var_design == 0)
                    {
                        doLevelComplete();
                    }
                    primeraVez = true;
                }

                contadorUpdate = 0;
            }

            contadorUpdate++;
        }
    }

    private void doLevelComplete()
    {
        piezasMovibles = false;

        int contadorRewarded = PlayerPrefs.GetInt("contadorRewarded", 0);
        // CheckUnityAds and checkRewarded compare this counter with the rewarded interval.
        contadorRewarded++;
        PlayerPrefs.SetInt("contadorRewarded", contadorRewarded);

        doQuitaBotones();
        Instantiate(objComplete1, new Vector3(0, 0, 0), Quaternion.identity);

        if (UIManagerScript.sonidoFuen == 1)
        {
            Invoke("doSonido", 4f);
        }
        Invoke("mostrarComplete", 5f);
    }

    private void doQuitaBotones()
    {
        menubutton.GetComponent<Button>().interactable = false;
        botonSolutions.GetComponent<Button>().interactable = false;

        lightBulb.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        botonNumSol.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        rewardedV.GetComponent<Button>().interactable = false;
        numSol.color = new Color(0.5f, 0.5f, 0.5f);
        botonRestart.GetComponent<Button>().interactable = false;
    }

    private void doSonido()
    {
        audioManager.StopSound(MusicaLevel);
        audioManager.PlaySound(SonidoCompleted);
    }

    /// <summary>
    /// Makes the counts equal, so the next check completes the level.
    /// </summary>
    public void doCompleteTest()
    {
        numFuentes = requiredFuentes;
    }

    private void mostrarComplete()
    {
        cajaComplete.SetActive(true);
    }
}
