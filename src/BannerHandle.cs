using UnityEngine;

/// <summary>
/// Banner at the bottom of the menus; mostrar = 1 asks for it to be shown.
/// </summary>
public class BannerHandle : MonoBehaviour {
    public static int mostrar;
}
