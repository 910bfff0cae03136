// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt. A request finishes on a
// later frame: it loads when MobileAds.Initialize was called, the ad unit id is set and the network
// is reachable, and else fails saying which. Requests, results and shows are printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        internal static bool initialized;

        /// <summary>
        /// The app id is ignored here, and only whether Initialize was called counts; the SDK sets
        /// itself up with that id.
        /// </summary>
        public static void Initialize(string appId)
        {
            initialized = true;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string ad_unit_id;
        readonly string kind;
        bool loaded;

        protected Ad(string kind, string ad_unit_id)
        {
            this.kind = kind;
            this.ad_unit_id = ad_unit_id;
        }

        protected void load()
        {
            loaded = false;
            Console.WriteLine("ad request: " + kind);
            Player.later(() =>
            {
                string why = !MobileAds.initialized ? "SDK not initialised" : string.IsNullOrEmpty(ad_unit_id) ? "no ad unit id" : Application.internetReachability == NetworkReachability.NotReachable ? "no network" : null;
                loaded = why == null;
                Console.WriteLine(loaded ? "ad loaded: " + kind : "ad failed: " + kind + ": " + why);
                if (loaded)
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = why });
                }
            });
        }

        public bool IsLoaded() => loaded;

        /// <summary>
        /// Only prints here; the SDK releases the ad.
        /// </summary>
        public void Destroy()
        {
            Console.WriteLine("ad destroyed: " + kind);
        }

        public void Show()
        {
            // Only prints here; the SDK displays the ad.
            Console.WriteLine("ad shown: " + kind);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => load();
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => load();
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd instance;

        RewardBasedVideoAd() : base("rewarded video", null)
        {
        }

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId)
        {
            ad_unit_id = adUnitId;
            load();
        }
    }
}
