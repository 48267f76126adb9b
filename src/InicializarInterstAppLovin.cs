using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Prepares the rewarded video; estadoRewarded is 1 once one is ready.
/// </summary>
public class InicializarInterstAppLovin : MonoBehaviour {
    public static int estadoRewarded;

    void Start () {
        doCheckRewarded();
    }

    void Update () {
        doCheckRewarded();
    }

    public void doCheckRewarded() {
        if (Advertisement.IsReady("rewardedVideo")) {
            estadoRewarded = 1;
        }
    }
}
