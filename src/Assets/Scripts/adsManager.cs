using UnityEngine;
using UnityEngine.Advertisements;

// ads state for the level pages

public class adsManager : MonoBehaviour
{
    public static bool rewardIsReady;
    public static bool canShowAds;

    void Update()
    {
        rewardIsReady = Advertisement.IsReady(unityAds.rewardedPlacement);
    }
}
