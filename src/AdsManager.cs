/*
 * Shows ads through two paths: Unity Advertisements placements for display and rewarded video, and
 * UM_AdManager for interstitials. The interstitial load, fail and close handlers are attached
 * before each request and remove themselves once they fire. Both display paths return early when
 * the player has bought ad removal. That flag comes from DataManager.GameOptionData, which stays
 * null until DataManager.Load has run.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : SimpleSingleton<AdsManager>
{
    private AdsManager()
    {

    }

    public void Init()
    {
        InitializeDisplayAds();

        UM_AdManager.Init();
    }

    /// <summary>
    /// 설정한 비율에 따라 광고출력 유무 설정 
    /// </summary>
    public bool OpenDisplayAds(ShowOptions showOptions, bool isMustShow = false)
    {
        if (DataManager.Instance.GameOptionData.RemoveAds)
            return false;

        // isMustShow skips the random roll. Otherwise Random.value lies in [0,1], so a ratio of
        // 0.3 shows an ad on about 30% of calls. The return value reports whether Show was
        // requested.
        if (isMustShow || UnityEngine.Random.value <= Constants.VideoAdsRatio)
        {
            if (showOptions != null)
            {
                Advertisement.Show("displayads", showOptions);
            }
            else
            {
                Advertisement.Show("displayads");
            }

            return true;
        }
        return false;
    }

    private void HandleOnInterstitialClosed()
    {
        Debug.Log("Interstitial Ad was closed");
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
    }

    private void HandleOnInterstitialLoadFail(int errorCode)
    {
        Debug.Log("Interstitial is failed to load. Error Code: " + errorCode);
        // A failed load removes all three handlers, so nothing is logged later for a close.
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
    }

    private void HandleOnInterstitialLoaded()
    {
        Debug.Log("Interstitial ad content ready");
        // The closed handler stays attached so the close of this loaded ad is still logged; that
        // handler then removes itself.
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
    }

    void InitializeDisplayAds()
    {
        UM_AdManager.ResetActions();
        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
    }

    public void OpenDisplayAds()
    {
        if (DataManager.Instance.GameOptionData.RemoveAds)
            return;

        // Handlers are attached again before every request because each one detaches itself after
        // firing.
        InitializeDisplayAds();
        UM_AdManager.StartInterstitialAd();
    }

    public void OpenRewardVideoAds(Action<ShowResult> resultCallback)
    {
        var showOption = new ShowOptions();

        // The caller's callback receives the ShowResult. This path does not check RemoveAds.
        showOption.resultCallback = resultCallback;
        Advertisement.Show("rewardedVideo", showOption);
    }
}
