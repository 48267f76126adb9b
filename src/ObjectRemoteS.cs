/*
 * Sets the rewarded interval at start: intervalRewardedHelp is used unless it is 0, which falls
 * back to 1. The result is stored in PlayerPrefs under intervalRewarded and shown next to the raw
 * value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ObjectRemoteS : MonoBehaviour
{
    public int intervalRewardedHelp;
    public Text textInterval;
    public Text textInterval1;
    public int intervalRewarded;
    private void Start()
    {
        textInterval1.text = " " + intervalRewardedHelp;
        if (intervalRewardedHelp != 0)
        {
            intervalRewarded = intervalRewardedHelp;
        }
        else
        {
            intervalRewarded = 1;
        }
        PlayerPrefs.SetInt("intervalRewarded", intervalRewarded);
        textInterval.text = " " + intervalRewarded;
    }

}
