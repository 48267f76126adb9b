using UnityEngine;

/// <summary>
/// Prepares the rewarded video; estadoRewarded is 1 once one is ready.
/// </summary>
public class InicializarInterstAppLovin : MonoBehaviour {
    public static int estadoRewarded;
}
