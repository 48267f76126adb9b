/*
 * Runs each time the object is enabled. It first shows rewardedVButtonAppLovin greyed out and not
 * clickable. It makes the button clickable and bright only when the stored rewarded counter
 * reaches the interval and InicializarInterstAppLovin.estadoRewarded is 1.
 */
using UnityEngine; 
using UnityEngine.UI;

public class CheckUnityAds : MonoBehaviour
{
    private int fuenteAd;

    public GameObject rewardedVButtonUnity;
    public GameObject rewardedVButtonAdmob;
    public GameObject rewardedVButtonAppLovin;

    public GameObject botonNumSol1;
    public GameObject botonNumSol2;
    public GameObject botonNumSol3;

    public Text numSol1;
    public Text numSol2;
    public Text numSol3;

    private bool check;
    private bool check1;
    private bool check2;

    private bool activarVideos;

    public int intervaloRewarded;

    void Start()
    {
    }

    /// <summary>
    /// Using OnEnable rather than Start makes the check repeat whenever this object is enabled
    /// again.
    /// </summary>
    private void OnEnable()
    {
        fuenteAd = PlayerPrefs.GetInt("fuenteAnuncio", 0);

        doInitiaButton();

        doCheckLevel();

        if (activarVideos)
        {
            doCheckRewardedAppLovin();
            doConfigureButton1();
        }
    }

    public void doCheckRewardedAppLovin()
    {
        // estadoRewarded is a static field; only the value 1 sets check2.
        if (InicializarInterstAppLovin.estadoRewarded == 1)
        {
            check2 = true;
        }
    }

    public void doInitiaButton()
    {
        rewardedVButtonAppLovin.SetActive(true);
        rewardedVButtonAppLovin.GetComponent<Button>().interactable = false;
        botonNumSol3.GetComponent<Image>().color = new Color32(85, 163, 112, 255);
        numSol3.color = new Color(0.5f, 0.5f, 0.5f);
    }

    public void doCheckLevel()
    {

        // ControladorJuego raises this counter once per completed level; a missing key reads as 0.
        int contadorRewarded = PlayerPrefs.GetInt("contadorRewarded", 0);

        int inter = PlayerPrefs.GetInt("intervalRewarded", 0);

        if (inter != 0)
        {
            intervaloRewarded = inter;
        }
        else
        {
            intervaloRewarded = 2;
        }

        intervaloRewarded = 0;

        if (contadorRewarded >= intervaloRewarded)
        {
            activarVideos = true;
        }
        else
        {
            activarVideos = false;
        }
    }

    public void doConfigureButton1()
    {

        // Both conditions are needed; otherwise the button stays as doInitiaButton left it.
        if (activarVideos && check2)
        {
            doActivaAppLovin();
        }
    }

    public void doActivaAppLovin()
    {
        rewardedVButtonAppLovin.GetComponent<Button>().interactable = true;
        botonNumSol3.GetComponent<Image>().color = new Color32(146, 248, 180, 255);
        numSol3.color = new Color(0.9f, 0.9f, 0.9f);
        rewardedVButtonAppLovin.SetActive(true);
    }
}
