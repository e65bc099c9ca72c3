/*
 * Grants coins for watching a rewarded Unity Ads video, shows the result as a toast, and reports
 * the reward to Play Games when a user is signed in.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GooglePlayGames.BasicApi;
using SmartLocalization;
using UnityEngine.Analytics;

public class GetCoins : MonoBehaviour
{
    public GameObject mVideo;
    public GameObject mVideo2;
    public CoinParticles mCoinParticles;
    /// <summary>
    /// Coins granted for each finished video; the particle effect is m12Particle whatever this
    /// value is set to.
    /// </summary>
    public int mReward = 12;
    public void WatchVideo()
    {
        
        // Shows the ad only when the rewardedVideo placement is ready; the outcome arrives later
        // in HandleShowResult.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("VideoNotReady"), 2000);

        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("YouEarned")+ mReward + LanguageManager.Instance.GetTextValue("Coins"), 2000);
                // A finished video resets the rounds-played counter before SetRoundsToPlay is
                // called, then adds the reward.
                RoundsPlayedCounter.mRoundsPlayed = 0;
                RoundsPlayedCounter.SetRoundsToPlay();
                Points.Instance.AddCoins(mReward);
                
                if (Social.localUser.authenticated)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                        "YOUR_WATCH_AD_EVENT_ID", System.Convert.ToUInt32(mReward));
                }
                // Placed at the prefab's own position, shifted by the main camera's x, and
                // destroyed after 10 seconds.
                var coinEffect = Instantiate(mCoinParticles.m12Particle, new Vector3(Camera.main.transform.position.x, 0, 0) + mCoinParticles.m12Particle.transform.position, mCoinParticles.m12Particle.transform.rotation);
                Destroy(coinEffect, 10f);
              
                // Both watch buttons are hidden after a reward, each only if it is assigned.
                if (mVideo)
                {
                    mVideo.SetActive(false);
                }
                if(mVideo2)
                {
                    mVideo2.SetActive(false);
                }
                break;
            // Skipped and failed videos show only an error message and grant no coins.
            case ShowResult.Skipped:
                ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("Error:VideoCancelled"), 2000);
                break;
            case ShowResult.Failed:
                ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("Error:VideoCanNotBeShown"), 2000);
                break;
        }
    }
}
