using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Store scene buttons; changed is set by Purchaser after an unlock.
/// </summary>
public class UIManagerStoreScript : MonoBehaviour {
    public static bool changed;

    private string click = "Click";

    void Update () {
        // The store is loaded again so all it shows is read anew after an unlock.
        if (changed) {
            changed = false;
            SceneManager.LoadScene("Store");
        }
    }

    /// <summary>
    /// Back to the scene that opened the store: 0 Settings, 1 SelLevel0, 2..5 the level scenes as
    /// set in UIManagerScript.botonStoreDown.
    /// </summary>
    public void botonBackDown() {
        if (UIManagerSelScript0.callingScene <= 1) {
            AudioManager0.instance.PlaySound(click);
        } else {
            AudioManager.instance.PlaySound(click);
        }

        switch (UIManagerSelScript0.callingScene) {
            case 0:
                SceneManager.LoadScene("Settings");
                break;
            case 1:
                SceneManager.LoadScene("SelLevel0");
                break;
            case 3:
                SceneManager.LoadScene("Levely5_6x6");
                break;
            case 4:
                SceneManager.LoadScene("Levely5_7x7");
                break;
            case 5:
                SceneManager.LoadScene("Levely5_basic");
                break;
            default:
                SceneManager.LoadScene("Levely5");
                break;
        }
    }
}
