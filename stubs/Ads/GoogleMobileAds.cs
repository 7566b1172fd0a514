// Stand-in for the mobile ads network (GoogleMobileAds.Api): written from the project's callers, an ad loads at once, each ad shown is printed, and a rewarded video is watched to the end at once.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
        public bool ChildDirected;

        public class Builder
        {
            private readonly AdRequest _request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                _request.Extras[key] = value;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool childDirected)
            {
                _request.ChildDirected = childDirected;
                return this;
            }

            public AdRequest Build()
            {
                return _request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    /// <summary>
    /// An ad of one unit: LoadAd loads it at once and raises OnAdLoaded; Show prints it.
    /// </summary>
    public abstract class AbstractAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected readonly string AdUnitId;
        private bool _loaded;

        protected AbstractAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            Console.WriteLine("Ads: " + GetType().Name + " " + AdUnitId + " shown");
        }
    }

    public class InterstitialAd : AbstractAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }

    public class BannerView : AbstractAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
        {
        }

        public void Hide()
        {
            Console.WriteLine("Ads: BannerView " + AdUnitId + " hidden");
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    /// <summary>
    /// The rewarded video: Show prints it and it is watched to the end at once, so the reward
    /// follows.
    /// </summary>
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        private string _adUnitId;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void Show()
        {
            Console.WriteLine("Ads: RewardBasedVideoAd " + _adUnitId + " shown");
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward {Type = "reward", Amount = 1});
        }
    }
}
