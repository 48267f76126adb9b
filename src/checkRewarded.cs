/*
 * On start, hides RewardedVAppLovin and shows it only when the completed-level counter reaches the
 * interval and no solutions are left; NumSoluciones reads as 3 when unset.
 */
using UnityEngine; 
using UnityEngine.UI;

public class checkRewarded : MonoBehaviour
{

    public GameObject RewardedVAppLovin;
    public int intervaloRewarded;

    void Start()
    {

        int contadorRewarded = PlayerPrefs.GetInt("contadorRewarded", 0);
        int numSoluciones = PlayerPrefs.GetInt("NumSoluciones", 3);

        RewardedVAppLovin.SetActive(false);

        int inter = PlayerPrefs.GetInt("intervalRewarded", 0);

        if (inter != 0)
        {
            intervaloRewarded = inter;
        }
        else
        {
            intervaloRewarded = 2;
        }

        intervaloRewarded = 0;

        if (contadorRewarded >= intervaloRewarded && numSoluciones == 0)
        {
            RewardedVAppLovin.SetActive(true);
        }

    }
}
