/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video ads. The banner and
 * interstitial objects are held in static fields and shared by all callers. Both show methods
 * first read the save from StateHolder: any purchase suppresses both ads, and the banner also
 * waits until seven levels are completed. When there is no ad object yet, or the interstitial is
 * not loaded, the show method starts a load request and returns without showing, so a later call
 * does the actual showing. Rewarded video payouts reach MyRewardedVideoListener through the
 * handler attached in the constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Assets.MeldeFen.Common.Utils;
using MeldeFen.TK2DEasyBinding.MonoView;
using GoogleMobileAds.Api;
using UnityEngine;
using View.RewardedVideo;

namespace Assets.Scripts.Ads
{
    public class AdMob : SimpleSingleton<AdMob>
    {
        static BannerView bannerView;
        static InterstitialAd interstitial;

        static AdMob instance;

        public AdMob()
        {
            // The ad state is initialised through StateHolder before the rewarded video event is
            // subscribed.
            AbstractLazySingleton<State.StateHolder>.Instance.InitializeAdMob();
            // A rewarded video watched to the end reaches the listener's finished callback.
            RewardBasedVideoAd.Instance.OnAdRewarded += (sender, reward) =>
                SimpleSingleton<MyRewardedVideoListener>.Instance.onRewardedVideoFinished((int)reward.Amount, reward.Type);
        }

        public void RequestBanner()
        {
            string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
            // Each call builds a new bottom SmartBanner and replaces the static reference.
            bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

            bannerView.OnAdLoaded += this.HandleOnAdLoaded;
            bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
            
            // The request tags the ad as child-directed and designed for families, the same as in
            // RequestInterstitial.
            AdRequest request = new AdRequest.Builder()
                .AddExtra("is_designed_for_families", "true")
                .TagForChildDirectedTreatment(true)
                .Build();

            bannerView.LoadAd(request);
        }

        void HandleOnAdLoaded(object sender, EventArgs e)
        {
            Debug.Log("HandleOnAdLoaded: " + e);
        }

        void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("HandleOnAdFailedToLoad: " + args.Message);
        }

        public void HideBanner()
        {
            // Calling this before any banner has been requested does nothing.
            if (bannerView == null)
                return;
            
            bannerView.Hide();
        }

        /// <summary>
        /// Example: with purchases 0 and completed.Count 7, both checks pass, so the first call
        /// only requests the banner and later calls show it.
        /// </summary>
        public void ShowBanner()
        {
            var save = AbstractLazySingleton<State.StateHolder>.Instance.Save;
            if(save.purchases > 0)
                return;
            
            // A completed count of 6 or less keeps the banner off.
            if(save.completed.Count < 7)
                return;
            
            if (bannerView == null)
            {
                RequestBanner();
                return;
            }
            
            bannerView.Show();
        }

        public void RequestInterstitial()
        {
            string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
            
            interstitial = new InterstitialAd(adUnitId);
            interstitial.OnAdLoaded += this.HandleOnAdLoaded;
            interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
            
            AdRequest request = new AdRequest.Builder()
                .AddExtra("is_designed_for_families", "true")
                .TagForChildDirectedTreatment(true)
                .Build();

            interstitial.LoadAd(request);
        }

        public void ShowInterstitial()
        {
            var save = AbstractLazySingleton<State.StateHolder>.Instance.Save;
            if(save.purchases > 0)
                return;
            
            // A fresh ad object is created and loaded whenever none is ready, including while an
            // earlier one is still loading.
            if (interstitial == null || interstitial.IsLoaded() == false)
            {
                RequestInterstitial();
                return;
            }
            
            interstitial.Show();
            // The interstitial is used only once, so clearing the reference makes the next call
            // request a new one.
            interstitial = null;
        }

        public void DisableAds()
        {
            if(bannerView != null)
                bannerView.Hide();
        }

        public void RequestRewardBasedVideo()
        {
            string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
            
            // Get singleton reward based video ad reference.
            RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

            // Unlike the banner and interstitial requests, this one carries no child-directed or
            // family tags.
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, adUnitId);
        }

        public void ShowRewardBasedVideo()
        {
            // Show follows the load request in the same call, without waiting for any loaded
            // event.
            RequestRewardBasedVideo();
            RewardBasedVideoAd.Instance.Show();
        }
    }
}
