/*
 * Runs the pack menu. It decides which packs the player may enter, shows an unlock panel when a
 * pack is locked, and stores the chosen pack in the static parte that the level-grid scripts read.
 * Lock state comes from PlayerPrefs: purchase flags for Master, Genius and Maniac, and progress in
 * levelMaxP9 for the Hard and 6x6 packs. Design mode is reached by pressing four hidden buttons in
 * order, with accesoDesign as the step counter. The remaining handlers write stored keys directly:
 * they clear purchases and rate prompts, clear solutions, reset every pack's progress, and cycle
 * reward settings.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManagerSelScript0 : MonoBehaviour
{

    /// <summary>
    /// Pack number 1 to 10, read by SelectLevel1 and UIManagerSelScript; as a static field it keeps
    /// its value across scene loads.
    /// </summary>
    public static int parte = 0;
    public static int var_design = 0;

    /// <summary>
    /// Set to 1 just before the Store scene is loaded.
    /// </summary>
    public static int callingScene;

    AudioManager0 audioManager;
    private string click = "Click";

    public GameObject basicButton;
    public GameObject easyButton;
    public GameObject hardButton;
    public GameObject masterButton;
    public GameObject geniusButton;
    public GameObject maniacButton;
    public GameObject bigButton;
    public GameObject backButton;

    public GameObject BannerManager;
    int indicadorAds;
    int accesoMaster;
    int accesoGenius;
    int accesoManiac;
    int accesoPools;
    int accesoEasy;
    int accesoHard;
    int accesoMix;

    public int accesoDesign;

    public GameObject panelDesign;
    public GameObject panelUnlock;
    private string textUnlock;
    public Text textUnlock1;
    public Text textUnlock2;
    public Text textUnlock3;
    public Text textUnlock4;
    public Text textUnlock5;
    public Text textUnlock6;
    public Text textUnlock7;
    public Text textUnlock8;
    public Text textUnlock9;
    public Text textUnlock10;
    public Text textUnlock11;

    public GameObject candado1, candado2, candado3, candado4, candado5;

    public Text textInterval;

    void Start()
    {
        audioManager = AudioManager0.instance;

        BannerHandle.mostrar = 1;
        indicadorAds = PlayerPrefs.GetInt("RemoveAds", 0);
        
        if (indicadorAds == 0)
        {
            BannerManager.SetActive(true);
        }
        else
        {
            BannerManager.SetActive(false);
        }

        var_design = 0;
        accesoDesign = 0;

        // Each purchase flag counts only when it is exactly 1; a missing key reads as 0 and leaves
        // the lock shown.
        accesoMaster = PlayerPrefs.GetInt("Master", 0);
        accesoGenius = PlayerPrefs.GetInt("Genius", 0);
        accesoManiac = PlayerPrefs.GetInt("Maniac", 0);

        if (accesoMaster == 1)
        {
            candado3.SetActive(false);
        }
        if (accesoGenius == 1)
        {
            candado4.SetActive(false);
        }
        if (accesoManiac == 1)
        {
            candado5.SetActive(false);
        }

        // The HARD and 6x6 packs open once levelMaxP9 reaches 450, which means all of levels 400..449 are
        // solved.
        int lev1 = PlayerPrefs.GetInt("levelMaxP9");
        if (lev1 >= 450)
        {
            accesoHard = 1;
            accesoMix = 1;
            candado2.SetActive(false);
        }
    }

    public void botonMenuDown()
    {
        audioManager.PlaySound(click);

        PlayerPrefs.SetInt("fromSelLev", 1);
        SceneManager.LoadScene("Portada");

    }
    /// <summary>
    /// part is the pack number passed by the button. With design mode on, every pack opens.
    /// Otherwise packs 2, 3, 4, 6 and 8 are checked against their access flags, and any other pack
    /// always opens.
    /// </summary>
    public void botonPartDown(int part)
    {
        audioManager.PlaySound(click);
        bool goToPart = true;

        if (var_design == 0)
        {
            // accesoHard and accesoMix are set only in Start and from the same levelMaxP9 check,
            // so packs 2 and 6 lock and unlock together.
            if (part == 2 && accesoHard == 0)
            {
                goToPart = false;
                textUnlock = "You need to complete EASY pack to unlock HARD pack";
                doMessageUnlock();
            }
            if (part == 6 && accesoMix == 0)
            {
                goToPart = false;
                textUnlock = "You need to complete EASY pack to unlock 6x6 pack";
                doMessageUnlock();
            }
            if (part == 3 && accesoMaster == 0)
            {
                goToPart = false;
                textUnlock = "You need to Unlock MASTER pack. Do you want to go to Store?";
                doMessageUnlock();
            }
            if (part == 4 && accesoGenius == 0)
            {
                goToPart = false;
                textUnlock = "You need to Unlock GENIUS pack. Do you want to go to Store?";
                doMessageUnlock();
            }
            if (part == 8 && accesoManiac == 0)
            {
                goToPart = false;
                textUnlock = "You need to Unlock MANIAC pack. Do you want to go to Store?";
                doMessageUnlock();
            }
        }

        if (goToPart)
        {
            parte = part;
            SceneManager.LoadScene("SelLevel1");
        }
        else
        {
            // The panel stays up and every pack and back button stays disabled until
            // botonOkUnlockDown or botonCancelUnlockDown runs.
            panelUnlock.SetActive(true);
            basicButton.GetComponent<Button>().interactable = false;
            easyButton.GetComponent<Button>().interactable = false;
            hardButton.GetComponent<Button>().interactable = false;
            masterButton.GetComponent<Button>().interactable = false;
            geniusButton.GetComponent<Button>().interactable = false;
            maniacButton.GetComponent<Button>().interactable = false;
            bigButton.GetComponent<Button>().interactable = false;
            backButton.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Copies the same message into all eleven text fields, so each one must be assigned in the
    /// scene.
    /// </summary>
    public void doMessageUnlock()
    {
        textUnlock1.text = textUnlock;
        textUnlock2.text = textUnlock;
        textUnlock3.text = textUnlock;
        textUnlock4.text = textUnlock;
        textUnlock5.text = textUnlock;
        textUnlock6.text = textUnlock;
        textUnlock7.text = textUnlock;
        textUnlock8.text = textUnlock;
        textUnlock9.text = textUnlock;
        textUnlock10.text = textUnlock;
        textUnlock11.text = textUnlock;
    }

    public void botonOkUnlockDown()
    {
        audioManager.PlaySound(click);
        callingScene = 1;
        SceneManager.LoadScene("Store");
    }

    public void botonCancelUnlockDown()
    {
        audioManager.PlaySound(click);

        basicButton.GetComponent<Button>().interactable = true;
        easyButton.GetComponent<Button>().interactable = true;
        hardButton.GetComponent<Button>().interactable = true;
        masterButton.GetComponent<Button>().interactable = true;
        geniusButton.GetComponent<Button>().interactable = true;
        maniacButton.GetComponent<Button>().interactable = true;
        bigButton.GetComponent<Button>().interactable = true;
        backButton.GetComponent<Button>().interactable = true;

        panelUnlock.SetActive(false);
    }

    /// <summary>
    /// Hidden sequence: buttons 1, 2, 3 and then 4 toggle design mode. Button 1 advances step 1 to
    /// 2 and otherwise resets to 1, so it must be pressed twice to start. Buttons 2 and 3 only
    /// advance from the exact previous step. Example: pressing 1, 1, 2, 3, 4 flips var_design from
    /// 0 to 1 and shows panelDesign.
    /// </summary>
    public void botonDesign1Down()
    {
        if (accesoDesign == 1)
        {
            accesoDesign = 2;
        }
        else
        {
            accesoDesign = 1;
        }
    }
    public void botonDesign2Down()
    {
        if (accesoDesign == 2)
        {
            accesoDesign = 3;
        }
    }
    public void botonDesign3Down()
    {
        if (accesoDesign == 3)
        {
            accesoDesign = 4;
        }
    }
    /// <summary>
    /// accesoDesign stays at 4 afterwards, so pressing button 4 again toggles design mode back off.
    /// </summary>
    public void botonDesign4Down()
    {
        if (accesoDesign == 4)
        {
            if (var_design == 0)
            {
                var_design = 1;
                panelDesign.SetActive(true);
            }
            else
            {
                var_design = 0;
                panelDesign.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes 0 to the pack purchase flags, RemoveAds, Big, helpRotation and the listed rate-prompt
    /// keys, and sets NumSoluciones to 4; keys that are not listed keep their values.
    /// </summary>
    public void buyOffDown()
    {
        PlayerPrefs.SetInt("NumSoluciones", 4);
        PlayerPrefs.SetInt("RemoveAds", 0);
        PlayerPrefs.SetInt("Master", 0);
        PlayerPrefs.SetInt("Genius", 0);
        PlayerPrefs.SetInt("Maniac", 0);
        PlayerPrefs.SetInt("Big", 0);
        PlayerPrefs.SetInt("helpRotation", 0);
        PlayerPrefs.SetInt("RateDone", 0);
        PlayerPrefs.SetInt("RateMostrado10", 0);
        PlayerPrefs.SetInt("RateMostrado20", 0);
        PlayerPrefs.SetInt("RateMostrado30", 0);
        PlayerPrefs.SetInt("RateMostrado40", 0);

        PlayerPrefs.SetInt("RateMostrado60", 0);
        PlayerPrefs.SetInt("RateMostrado70", 0);
        PlayerPrefs.SetInt("RateMostrado80", 0);
        PlayerPrefs.SetInt("RateMostrado90", 0);

        PlayerPrefs.SetInt("RateMostrado110", 0);
        PlayerPrefs.SetInt("RateMostrado120", 0);
        PlayerPrefs.SetInt("RateMostrado130", 0);
        PlayerPrefs.SetInt("RateMostrado140", 0);

        PlayerPrefs.SetInt("RateMostrado160", 0);
        PlayerPrefs.SetInt("RateMostrado170", 0);
        PlayerPrefs.SetInt("RateMostrado180", 0);
        PlayerPrefs.SetInt("RateMostrado190", 0);

        PlayerPrefs.SetInt("RateMostrado260", 0);
        PlayerPrefs.SetInt("RateMostrado270", 0);
        PlayerPrefs.SetInt("RateMostrado280", 0);
        PlayerPrefs.SetInt("RateMostrado290", 0);
    }

    public void solu0()
    {
        PlayerPrefs.SetInt("NumSoluciones", 0);
        // Clears Sol1 to Sol499; Sol0 and any higher keys are not written.
        for (int i=1; i<500; i++)
        {
            var nom = "Sol" + i;
            PlayerPrefs.SetInt(nom, 0);
        }

        PlayerPrefs.SetInt("RateDone", 0);
        PlayerPrefs.SetInt("RateMostrado1", 0);
        PlayerPrefs.SetInt("RateMostrado2", 0);
        PlayerPrefs.SetInt("RateMostrado3", 0);
    }

    /// <summary>
    /// Writes every pack's default, its first absolute level, unlike the grid scene's reset, which
    /// touches only the current pack.
    /// </summary>
    public void botonRestartDown()
    {
        // Poner los niveles máximos de nuevo en sus valores por defecto
        PlayerPrefs.SetInt("levelMaxP1", 0);
        PlayerPrefs.SetInt("levelMaxP2", 50);
        PlayerPrefs.SetInt("levelMaxP3", 100);
        PlayerPrefs.SetInt("levelMaxP4", 150);
        PlayerPrefs.SetInt("levelMaxP5", 200);
        PlayerPrefs.SetInt("levelMaxP6", 250);
        PlayerPrefs.SetInt("levelMaxP7", 300);
        PlayerPrefs.SetInt("levelMaxP8", 350);
        PlayerPrefs.SetInt("levelMaxP9", 400);
        PlayerPrefs.SetInt("levelMaxP10", 450);
    }

    public void botonPoolsRewarded()
    {
        // Toggles between 2 and 1; a missing key reads as 0 and becomes 2 on the first press. The
        // three methods below follow the same pattern with their own keys.
        int var = PlayerPrefs.GetInt("poolsRewarded", 0);
        if (var == 2)
        {
            PlayerPrefs.SetInt("poolsRewarded", 1);
        }
        else
        {
            PlayerPrefs.SetInt("poolsRewarded", 2);
        }
    }

    public void botonEasyRewarded()
    {
        int var = PlayerPrefs.GetInt("easyRewarded", 0);
        if (var == 2)
        {
            PlayerPrefs.SetInt("easyRewarded", 1);
        }
        else
        {
            PlayerPrefs.SetInt("easyRewarded", 2);
        }
    }

    public void botonMixRewarded()
    {
        int var = PlayerPrefs.GetInt("mixRewarded", 0);
        if (var == 2)
        {
            PlayerPrefs.SetInt("mixRewarded", 1);
        }
        else
        {
            PlayerPrefs.SetInt("mixRewarded", 2);
        }
    }

    public void botonHardRewarded()
    {
        int var = PlayerPrefs.GetInt("hardRewarded", 0);
        if (var == 2)
        {
            PlayerPrefs.SetInt("hardRewarded", 1);
        }
        else
        {
            PlayerPrefs.SetInt("hardRewarded", 2);
        }
    }

    /// <summary>
    /// Cycles 1, 2, 3, 4 and back to 1, then shows the new value; any other stored value, including
    /// a missing key read as 0, is written back unchanged.
    /// </summary>
    public void doAddInterval()
    {
        int interv = PlayerPrefs.GetInt("intervalRewarded");
        if (interv == 1) { interv = 2; }
        else if (interv == 2) { interv = 3; }
        else if (interv == 3) { interv = 4; }
        else if (interv == 4) { interv = 1; }

        PlayerPrefs.SetInt("intervalRewarded", interv);
        textInterval.text = " " + interv;
    }
}
