/*
 * Builds and shows three kinds of ad through the Google Mobile Ads API: a banner, an interstitial
 * and a rewarded video. Each follows the same path: a Request method creates or reuses the ad
 * object, attaches event handlers and loads it with the shared request from createAdRequest; a
 * Show method displays it only if loading finished. Banner and interstitial objects are destroyed
 * and rebuilt on each request. The rewarded video is one singleton whose handlers are attached
 * once in Start. Every handler only prints to the console.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    /// <summary>
    /// Null until RequestBanner first runs; each later call destroys and replaces it.
    /// </summary>
    private BannerView bannerView;
    /// <summary>
    /// Set only by RequestInterstitial, so ShowInterstitial needs that call to have run first.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Taken from the singleton in Start; RequestRewardBasedVideo and ShowRewardBasedVideo both use
    /// it, so they need Start to have run.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    private static string outputMessage = string.Empty;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    /// <summary>
    /// Handlers are added to the shared singleton here and nothing in this class removes them, so
    /// they stay attached while the singleton lives.
    /// </summary>
    void Start()
    {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // The rewarded event carries a Reward, not plain EventArgs, which is why its handler has a
        // different signature.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Example of the size formula: a 1080 by 1920 screen at 320 dpi gives 1080 × 0.5 × 160 / 320 =
    /// 270 wide and 1920 × 0.2 × 160 / 320 = 192 high, which is half the width and a fifth of the
    /// height in density-independent units.
    /// </summary>
    public void RequestBanner()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        // A banner from an earlier call is destroyed before the new one takes its place.
        if (this.bannerView != null)
            this.bannerView.Destroy();
        // Create a banner at the top right of the screen.
        // Its size is in density-independent pixels, 160 to the inch.
        this.bannerView = new BannerView(adUnitId, new AdSize(Mathf.RoundToInt(Screen.width * 0.5f * 160 / Screen.dpi), Mathf.RoundToInt(Screen.height * .2f * 160 / Screen.dpi)), AdPosition.TopRight);
        // Called when an ad request has successfully loaded.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        // Load a banner ad.
        this.bannerView.LoadAd(this.createAdRequest());
    }

    /// <summary>
    /// Destroys the banner instead of hiding it, so showing one again means a fresh RequestBanner
    /// and a new load.
    /// </summary>
    public void HideBanner()
    {
        this.bannerView.Destroy();
    }

    public void RequestInterstitial()
    {
        // Each call destroys the previous InterstitialAd and builds a new one.
        string adUnitId = "YOUR_AD_UNIT_ID";
        // The old interstitial is destroyed before the field is overwritten, so its native ad is
        // released instead of being left unreferenced.
        if (this.interstitial != null)
            this.interstitial.Destroy();
        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    public AdRequest createAdRequest()
    {
        // All three ad kinds share this request. It adds the simulator and one listed device as
        // test devices, a keyword, demographic fields, the child-directed flag set to false, and
        // one extra key-value pair before Build.
        return new AdRequest.Builder()
		.AddTestDevice(AdRequest.TestDeviceSimulator)
		.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
		.AddKeyword("game")    
		.SetGender(Gender.Male)
		.SetBirthday(new DateTime(1985, 1, 1))
		.TagForChildDirectedTreatment(false)
		.AddExtra("color_bg", "9B30FF")
		.Build();
    }

    /// <summary>
    /// Unlike the other two kinds, no new object is created here. The singleton just receives a new
    /// load request, and the handlers attached in Start report the result.
    /// </summary>
    public void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        this.rewardBasedVideo.LoadAd(this.createAdRequest(), adUnitId);
    }

    public void ShowInterstitial() 
    {
        // If the load started by RequestInterstitial has not finished, only a message is printed
        // and nothing retries. The caller has to try again later.
        if (this.interstitial.IsLoaded()) {
            this.interstitial.Show();
        }
        else {
            MonoBehaviour.print("Interstitial is not ready yet.");
        }
    }

    public void ShowRewardBasedVideo()
    {
        // Same guard as for the interstitial: a video that is not yet loaded is skipped with a
        // console message, and no load is triggered.
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            MonoBehaviour.print("Reward based video ad is not ready yet.");
        }
    }

    #region Banner callback handlers

    /// <summary>
    /// The banner handlers only log and change no state. Ad events therefore have no effect on
    /// anything else in this class.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) 
    {
        // The message text comes from the event arguments and is appended unchanged.
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    /// <summary>
    /// The interstitial handlers mirror the banner ones. Closing one does not request the next ad;
    /// that needs another RequestInterstitial.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    /// <summary>
    /// The rewarded-video handlers are attached once in Start, not per request, so they serve every
    /// load made through RequestRewardBasedVideo.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// Type and amount come from the ad network's reward. They are only printed here; no coin count
    /// or PlayerPrefs value is changed.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
