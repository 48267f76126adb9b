/*
 * Handles the in-level UI buttons: click sounds, sound and music toggles saved in PlayerPrefs, the
 * completion and solution panels, leaving for the level menu, the next level or the store, and a
 * level-start analytics event. Start restores the audio toggles and reads the RemoveAds
 * preference. That preference decides whether navigation loads a scene directly or first activates
 * the AppLovin interstitial object and passes it a target through
 * ControlInterstitialAppLovin.option. Static fields share rotation requests, audio state and
 * interstitial state with other scripts and keep them across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;


public class UIManagerScript : MonoBehaviour {
    private AudioManager audioManager;

    private string click = "Click";
    private string Chill = "Chill";
    private string SonidoFuente = "SonidoFuente";
    private string MusicaLevel = "MusicaLevel";

    public GameObject buttonSound;
    public GameObject soundOff;

    public GameObject buttonMusic;
    public GameObject musicFuera;

    /// <summary>
    /// This class only ever sets these to true, from the rotation buttons.
    /// </summary>
    public static bool giroIzda = false;
    public static bool giroDerecha = false;

    /// <summary>
    /// These mirror the Soundlevel and MusicaON preferences, with 1 for on and 0 for off.
    /// </summary>
    public static int sonidoFuen;
    public static int musicLevel;

    public GameObject cajaSolution;


    public Animator completeOff;
    public Animator solutionOff;

    public GameObject interstitial;
    public GameObject interstitialAppLovin;

    public int contador;
    public int estado;

    /// <summary>
    /// It is static, so the count survives scene loads. It goes up when a level-1 scene starts, and
    /// when a player leaves an unfinished level while indicadorAds is 0.
    /// </summary>
    public static int contadorInterstitial;



    /// <summary>
    /// Copy of the RemoveAds preference. 0, which is also the value when the key is unset, sends
    /// navigation through the interstitial.
    /// </summary>
    private int indicadorAds;

    public GameObject nextButton;

    /// <summary>
    /// Once mostradoInterstitial is true, Next and Home stop activating the interstitial object.
    /// They set salidaInterstitial together with the option instead.
    /// </summary>
    public static bool mostradoInterstitial;
    public static bool salidaInterstitial;

    void Start () {
        audioManager = AudioManager.instance;
        doSonido();
        doMusica();
        indicadorAds = PlayerPrefs.GetInt("RemoveAds", 0);        
        interstitial.SetActive(false);
        interstitialAppLovin.SetActive(false);
        completeOff.SetBool("completeOff", false);
        solutionOff.SetBool("completeOff", false);

        if(ControladorJuego.nivelActual == 1) {
            contadorInterstitial++;
        }
        
    }

    public void RotacionDerecha()
    {
        giroDerecha = true;
    }

    public void RotacionIzquierda()
    {
        giroIzda = true;
    }

    /// <summary>
    /// If the level is complete and ads are on, the interstitial handles the exit with option 2,
    /// the same as Home. An unfinished level goes to SelLevel1 after 0.2 s instead.
    /// </summary>
    public void botonMenuDown() {
        audioManager.PlaySound(click);

        if (ControladorJuego.misionComplete) {
            if (indicadorAds == 0) {
                interstitialAppLovin.SetActive(true);
                ControlInterstitialAppLovin.option = 2;
            } else {
                SceneManager.LoadScene("SelLevel1");
            }
        } else {
            if (indicadorAds == 0) {
                contadorInterstitial++;
            }
            // Invoke looks the method up by its string name, so renaming doLoadScene breaks this
            // call without a compile error.
            Invoke("doLoadScene", 0.2f);
        }

        
    }

    public void doLoadScene() {
        SceneManager.LoadScene("SelLevel1");
    }

    /// <summary>
    /// Option 1 is the Next target. Without ads, the level flags are cleared and nivelActual is
    /// advanced before the load, so the new scene starts on the following level.
    /// </summary>
    public void botonNextDown() {
        audioManager.PlaySound(click);

        if (indicadorAds == 0) {
            if (!mostradoInterstitial) {
                interstitialAppLovin.SetActive(true);
                ControlInterstitialAppLovin.option = 1;
            }else {
                ControlInterstitialAppLovin.option = 1;
                salidaInterstitial = true;
            }
        }else {

            ControladorJuego.stopLevel = false;
            ControladorJuego.misionComplete = false;
            ControladorJuego.levelComplete = false;

            ControladorJuego.nivelActual++;



            // Scene variant by parte: 6–7 load Levely5_6x6, 8 loads Levely5_7x7, 9–10 load
            // Levely5_basic, and any other value loads Levely5. botonStoreDown maps the same
            // groups to callingScene 3, 4, 5 and 2.
            switch (UIManagerSelScript0.parte) {
                case 6:
                case 7:
                    SceneManager.LoadScene("Levely5_6x6");
                    break;
                case 8:
                    SceneManager.LoadScene("Levely5_7x7");
                    break;
                case 9:
                case 10:
                    SceneManager.LoadScene("Levely5_basic");
                    break;
                default:
                    SceneManager.LoadScene("Levely5");
                    break;
            }
        }
    }

    public void botonHomeDown() {
        audioManager.PlaySound(click);

        if (indicadorAds == 0) {
            if (!mostradoInterstitial) {
                interstitialAppLovin.SetActive(true);
                ControlInterstitialAppLovin.option = 2;
            }else {
                ControlInterstitialAppLovin.option = 2;
                salidaInterstitial = true;
            }
        }else {
            SceneManager.LoadScene("SelLevel1");
        }        
    }

    /// <summary>
    /// Toggles sound. Turning it on restarts Chill, and SonidoFuente as well when numFuentes &gt;
    /// 0. Turning it off stops both. Each branch saves the new state under Soundlevel and sets the
    /// soundOff overlay to match.
    /// </summary>
    public void botonSoundDown() {

        if (sonidoFuen == 0) {
            audioManager.PlaySound(click);

            audioManager.PlaySound(Chill);
            if(ControladorJuego.numFuentes > 0) {
                audioManager.PlaySound(SonidoFuente);
            }
            

            sonidoFuen = 1;
            PlayerPrefs.SetInt("Soundlevel", 1);
            soundOff.SetActive(false);

        } else {
            audioManager.PlaySound(click);
            audioManager.StopSound(Chill);
            audioManager.StopSound(SonidoFuente);

            sonidoFuen = 0;
            PlayerPrefs.SetInt("Soundlevel", 0);
            soundOff.SetActive(true);
        }
    }

    /// <summary>
    /// Sound defaults to on (1) when Soundlevel was never saved. Chill then starts 1 s later
    /// through doSonido1.
    /// </summary>
    public void doSonido() {
        sonidoFuen = PlayerPrefs.GetInt("Soundlevel", 1);

        if (sonidoFuen == 1) {
            soundOff.SetActive(false);
            Invoke("doSonido1", 1f);
        } else {
            soundOff.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern for music, using the MusicaON key and starting MusicaLevel 3 s later through
    /// doMusica1.
    /// </summary>
    public void doMusica() {
        int aux = PlayerPrefs.GetInt("MusicaON", 1);
        musicLevel = aux;

        if (musicLevel == 1) {
            musicFuera.SetActive(false);
            Invoke("doMusica1", 3f);

        } else {
            musicFuera.SetActive(true);
        }
    }

    public void doSonido1() {
        audioManager.PlaySound(Chill);
    }

    public void doMusica1() {
        audioManager.PlaySound(MusicaLevel);
    }

    public void botonMusicDown() {
        if (musicLevel == 0) {
            audioManager.PlaySound(click);
            audioManager.PlaySound(MusicaLevel);
            musicLevel = 1;
            PlayerPrefs.SetInt("MusicaON", 1);
            

            musicFuera.SetActive(false);

        } else {
            musicFuera.SetActive(true);

            musicLevel = 0;
            PlayerPrefs.SetInt("MusicaON", 0);
            audioManager.PlaySound(click);
            audioManager.StopSound(MusicaLevel);
        }
    }

    public void botonCompleteOff() {
        audioManager.PlaySound(click);
        completeOff.SetBool("completeOff", true);
        nextButton.SetActive(true);
    }

    public void showSolution() {
        audioManager.PlaySound(click);

        cajaSolution.SetActive(true);
        solutionOff.SetBool("completeOff", false);

        // cancelSolution does not set piezasMovibles back to true.
        ControladorJuego.piezasMovibles = false;
    }

    public void cancelSolution() {
        audioManager.PlaySound(click);

        solutionOff.SetBool("completeOff", true);
        cajaSolution.SetActive(false);
    }

    public void okSolution() {
        audioManager.PlaySound(click);

        solutionOff.SetBool("completeOff", true);
        cajaSolution.SetActive(false);

        // FindObjectOfType returns null when no SaveLoadManager exists, and the next line then
        // throws.
        SaveLoadManager doSave = FindObjectOfType<SaveLoadManager>();
        doSave.doSolucionLevel();
    }

    public void botonStoreDown() {
        audioManager.PlaySound(click);
        // When sound is off these loops were already stopped by the toggle, or never started by
        // doSonido.
        if(sonidoFuen == 1) {
            audioManager.StopSound(Chill);
            audioManager.StopSound(SonidoFuente);        
        }

        

        switch (UIManagerSelScript0.parte) {
            case 6:
            case 7:
                UIManagerSelScript0.callingScene = 3;
                break;
            case 8:
                UIManagerSelScript0.callingScene = 4;
                break;
            case 9:
            case 10:
                UIManagerSelScript0.callingScene = 5;
                break;
            default:
                UIManagerSelScript0.callingScene = 2;
                break;
        }
        SceneManager.LoadScene("Store");
    }

    /// <summary>
    /// Maps parte 2–9 to a label and subtracts that part's level offset. For example, parte 3 with
    /// nivelActual 112 gives MASTER_I, level 12. Any other parte sends " " and 0.
    /// </summary>
    public void doStandardEvents() {
        string dificultad = " ";
        int numLevel = 0;

        if(UIManagerSelScript0.parte == 2) {
            dificultad = "HARD_I";
            numLevel = ControladorJuego.nivelActual - 50;
        }

        if (UIManagerSelScript0.parte == 3) {
            dificultad = "MASTER_I";
            numLevel = ControladorJuego.nivelActual - 100;
        }

        if (UIManagerSelScript0.parte == 4) {
            dificultad = "GENIUS_I";
            numLevel = ControladorJuego.nivelActual - 150;
        }

        if (UIManagerSelScript0.parte == 5) {
            dificultad = "NEW_I";
            numLevel = ControladorJuego.nivelActual - 200;
        }

        if (UIManagerSelScript0.parte == 6) {
            dificultad = "MIX_I";
            numLevel = ControladorJuego.nivelActual - 250;
        }

        if (UIManagerSelScript0.parte == 7) {
            dificultad = "MIX2_I";
            numLevel = ControladorJuego.nivelActual - 300;
        }

        if (UIManagerSelScript0.parte == 8) {
            dificultad = "MANIAC_I";
            numLevel = ControladorJuego.nivelActual - 350;
        }

        if (UIManagerSelScript0.parte == 9) {
            dificultad = "EASY_I";
            numLevel = ControladorJuego.nivelActual - 400;
        }

        AnalyticsEvent.LevelStart(dificultad,numLevel);
    }

}
