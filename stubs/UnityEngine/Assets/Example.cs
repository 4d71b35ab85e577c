// Stands in for the rewarded-ad glue of an ad SDK (global Example): no ad service is rebuilt, so it loads, shows and grants nothing.
using UnityEngine;

public class Example : MonoBehaviour
{
    public void LoadExpressRewardAd()
    {
        Debug.Log("Example: no ad service is available; no rewarded ad is loaded.");
    }

    public void ShowExpressRewardAd()
    {
        Debug.Log("Example: no ad service is available; no rewarded ad is shown and no reward is granted.");
    }
}
