using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Banner at the bottom of the menus; mostrar = 1 asks for it to be shown. The menus activate this
/// object only while RemoveAds is 0.
/// </summary>
public class BannerHandle : MonoBehaviour {
    public static int mostrar;

    void Start () {
        if (mostrar == 1) {
            Advertisement.Banner.Show("banner");
        }
    }
}
