using UnityEngine;

/// <summary>
/// Interstitial shown between levels; option says where the game goes after it (1 Next, 2 Menu).
/// </summary>
public class ControlInterstitialAppLovin : MonoBehaviour {
    public static int option;
}
