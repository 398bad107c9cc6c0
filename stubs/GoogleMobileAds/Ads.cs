// Stand-in for the mobile ad SDK, not the SDK: no ad network is reached. A load gives a blank test
// ad at once; showing it opens and closes it, and the rewarded video pays RewardType x RewardAmount.
using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        readonly IBannerClient client = new BlankBannerClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public event EventHandler<EventArgs> OnAdLoaded { add => client.OnAdLoaded += value; remove => client.OnAdLoaded -= value; }
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add => client.OnAdFailedToLoad += value; remove => client.OnAdFailedToLoad -= value; }
        public event EventHandler<EventArgs> OnAdOpening { add => client.OnAdOpening += value; remove => client.OnAdOpening -= value; }
        public event EventHandler<EventArgs> OnAdClosed { add => client.OnAdClosed += value; remove => client.OnAdClosed -= value; }
        public event EventHandler<EventArgs> OnAdLeavingApplication { add => client.OnAdLeavingApplication += value; remove => client.OnAdLeavingApplication -= value; }

        public void LoadAd(AdRequest request) => client.LoadAd(request);
        public void Destroy() => client.DestroyBannerView();
    }

    /// <summary>
    /// A banner that is never drawn: it says in the log what happens to it.
    /// </summary>
    internal class BlankBannerClient : IBannerClient
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Debug.Log("Blank banner " + adSize.Width + "x" + adSize.Height + " created at " + position);
        }

        /// <summary>
        /// The banner loads before LoadAd returns and OnAdFailedToLoad is never raised; in the SDK
        /// the load is asynchronous and can fail.
        /// </summary>
        public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);
        public void ShowBannerView() => Debug.Log("Blank banner shown");
        public void HideBannerView() => Debug.Log("Blank banner hidden");
        public void DestroyBannerView() => Debug.Log("Blank banner destroyed");
    }

    /// <summary>
    /// What the interstitial and the rewarded video share: a blank ad is loaded at once and is
    /// used up when shown.
    /// </summary>
    public abstract class FullScreenAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded() => loaded;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opening, playing and closing all happen inside Show before it returns; in the SDK those
        /// events arrive later, while the ad is on screen and after it is dismissed.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Play();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Play() { }
    }

    public class InterstitialAd : FullScreenAd
    {
        /// <summary>
        /// The ad unit id is ignored here, while the SDK loads the ad for that unit.
        /// </summary>
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => Load();
        public void Destroy() => Debug.Log("Blank interstitial destroyed");
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public const string RewardType = "coins";
        public const double RewardAmount = 10;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }
        public void LoadAd(AdRequest request, string adUnitId) => Load();

        protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = RewardType, Amount = RewardAmount });
        }
    }
}
