/*
 * Initializes Unity Ads in test mode with the stored game id, only where the platform supports
 * ads, and shows either the default ad or the rewarded-video placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {
    string gameId = "YOUR_UNITY_ADS_GAME_ID";

	// Use this for initialization
	void Start () {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, true);
        }
    }
	
    public void ShowAds()
    {
        Advertisement.Show();
    }
    public void ShowRewardedVideo()
    {
        // The callback receives whether the rewarded video finished, was skipped or failed.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
    }
}
