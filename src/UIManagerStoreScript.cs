using UnityEngine;

/// <summary>
/// Store scene buttons; changed is set by Purchaser after an unlock.
/// </summary>
public class UIManagerStoreScript : MonoBehaviour {
    public static bool changed;
}
