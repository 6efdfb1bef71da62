// Stand-in for the Admob ad service (GoogleMobileAds.Api). No ad server can be reached here: a
// load fills at once unless MobileAds.fill is off, and a shown ad plays to its end. What shows
// is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public static class MobileAds
    {
        /// <summary>Stand-in only: off, no unit fills.</summary>
        public static bool fill = true;
        public static void Initialize(string appId) => Debug.Log("[Admob] initialized with " + appId);
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            /// <summary>
            /// These calls ignore their argument and return the builder unchanged, where the SDK's
            /// builder adds each to the request; only AddExtra reaches the request here.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() => request;
        }

        public override string ToString() => string.Join(", ", Extras.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>One ad unit: loads from a request, then shows once.</summary>
    public class AdUnit
    {
        protected string kind, adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Admob] " + kind + " " + adUnitId + " requested (" + request + ")");
            loaded = MobileAds.fill;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[Admob] " + kind + " " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // The whole ad runs inside Show, so every handler has run before it returns; the SDK
            // raises these events later, while the ad plays.
            Played();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Played() { }
    }

    public class InterstitialAd : AdUnit
    {
        public InterstitialAd(string adUnitId) { kind = "interstitial"; this.adUnitId = adUnitId; }
        public void Destroy() => Debug.Log("[Admob] interstitial " + adUnitId + " destroyed");
    }

    public class BannerView : AdUnit
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { kind = "banner"; this.adUnitId = adUnitId; }
        public new void Show() => Debug.Log("[Admob] banner " + adUnitId + " shown");
        public void Hide() => Debug.Log("[Admob] banner " + adUnitId + " hidden");
        public void Destroy() => Debug.Log("[Admob] banner " + adUnitId + " destroyed");
    }

    public class RewardBasedVideoAd : AdUnit
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd { kind = "rewarded video" };
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        protected override void Played()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward is fixed at 50 coins here; the SDK's reward carries the type and amount
            // set for the ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 50 });
        }
    }
}
