/*
 * Runs Unity Ads for the rewarded video. Start initializes the SDK with the gameId set on the
 * component, and showRewardedVideo shows the rewardedVideo placement with handleShowResult as its
 * callback. That callback rewards the current levelManager only when the result is Finished and a
 * levelManager exists.
 */
using UnityEngine;
using UnityEngine.Advertisements;

// Unity Ads: the rewarded video after a fall

public class unityAds : MonoBehaviour
{
    public const string rewardedPlacement = "rewardedVideo";

    public string gameId;

    void Start()
    {
        Advertisement.Initialize(gameId);
    }
    //-------------------------------------------------------------------------

    public static void showRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = handleShowResult;
        Advertisement.Show(rewardedPlacement, options);
    }
    //-------------------------------------------------------------------------

    private static void handleShowResult(ShowResult result)
    {
        // reward only a video watched to the end
        if (result == ShowResult.Finished && levelManager.currentLevelManager != null) levelManager.currentLevelManager.rewardUser();
    }
}
