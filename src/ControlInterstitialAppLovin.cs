using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Interstitial shown between levels; option says where the game goes after it (1 Next, 2 Menu).
/// The first one activated stays across scenes and shows the later ones, which UIManagerScript asks
/// for with salidaInterstitial once mostradoInterstitial is set.
/// </summary>
public class ControlInterstitialAppLovin : MonoBehaviour {
    public static int option;

    void Start () {
        if (!UIManagerScript.mostradoInterstitial) {
            UIManagerScript.mostradoInterstitial = true;
            DontDestroyOnLoad(this.gameObject);
        }
        UIManagerScript.salidaInterstitial = true;
    }

    void Update () {
        if (UIManagerScript.salidaInterstitial) {
            UIManagerScript.salidaInterstitial = false;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("video", options);
        }
    }

    /// <summary>
    /// Whatever the result, the game goes on as option says.
    /// </summary>
    private void HandleShowResult(ShowResult result) {
        if (option == 1) {
            // As botonNextDown does when ads are off.
            ControladorJuego.stopLevel = false;
            ControladorJuego.misionComplete = false;
            ControladorJuego.levelComplete = false;

            ControladorJuego.nivelActual++;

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
        } else {
            SceneManager.LoadScene("SelLevel1");
        }
    }
}
