/*
 * Shows a rewarded ad on click and, in the reward callback, adds 2 to the saved "Diamond" count,
 * starting from 0 when none is stored.
 */
using UnityEngine;

using CyneVik.Ads;

public class WatchAdForDiamonds : MonoBehaviour
{
    public void Click()
    {  
        Debug.Log("See ads");
        AdManager.Instance.ShowRewarded(() =>
        {
            PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 2);
        }, null); 
    }
    public void OnExit()
    {
        AdManager.Instance.ShowBeforeExit();
    }
}
