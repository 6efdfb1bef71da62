// Stand-in for the Facebook Audience Network ad service. No ad server can be reached here: a load
// fills at once unless RewardedVideoAd.fill is off, and a shown ad is watched to its end and
// closed. What shows is printed.
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void AdCallback();
    public delegate void AdErrorCallback(string error);

    public enum AdSize { BANNER_HEIGHT_50 }
    public enum AdPosition { TOP, BOTTOM }

    public class RewardData
    {
        public string UserId;
        public string Currency;
    }

    /// <summary>One placement: loads, shows once, and is disposed.</summary>
    public class AdUnit
    {
        /// <summary>Stand-in only: off, no Facebook unit fills.</summary>
        public static bool fill = true;
        protected readonly string placementId;
        protected bool loaded, disposed;
        protected AdUnit(string placementId) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }
        public bool IsValid() => loaded && !disposed;

        /// <summary>
        /// Calls back at once within the same call, unlike Audience Network, which loads over the
        /// network and calls back later.
        /// </summary>
        protected void Load(AdCallback didLoad, AdErrorCallback didFail)
        {
            loaded = fill;
            if (loaded) didLoad?.Invoke();
            else didFail?.Invoke("No fill");
        }

        protected bool Play(string what)
        {
            if (!IsValid()) return false;
            loaded = false;
            Debug.Log("[Facebook] " + what + " " + placementId + " shown");
            return true;
        }

        public void Dispose() => disposed = true;
        public static implicit operator bool(AdUnit unit) => unit != null && !unit.disposed;
    }

    public class RewardedVideoAd : AdUnit
    {
        public AdCallback RewardedVideoAdDidLoad, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick, RewardedVideoAdDidSucceed,
            RewardedVideoAdDidFail, RewardedVideoAdDidClose, RewardedVideoAdActivityDestroyed;
        public AdErrorCallback RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId) : base(placementId) { }
        /// <summary>
        /// The reward data is ignored here; Audience Network uses it for server-side reward
        /// validation.
        /// </summary>
        public RewardedVideoAd(string placementId, RewardData rewardData) : base(placementId) { }
        public void LoadAd() => Load(RewardedVideoAdDidLoad, RewardedVideoAdDidFailWithError);

        public void Show()
        {
            if (!Play("rewarded video")) return;
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
        }
    }

    public class InterstitialAd : AdUnit
    {
        public AdCallback InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, InterstitialAdDidClose,
            interstitialAdActivityDestroyed;
        public AdErrorCallback InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) : base(placementId) { }
        public void LoadAd() => Load(InterstitialAdDidLoad, InterstitialAdDidFailWithError);

        public void Show()
        {
            if (!Play("interstitial")) return;
            InterstitialAdWillLogImpression?.Invoke();
            InterstitialAdDidClose?.Invoke();
        }
    }

    public class AdView : AdUnit
    {
        public AdCallback AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public AdErrorCallback AdViewDidFailWithError;

        /// <summary>
        /// The size is ignored here, while Audience Network sizes the banner by it.
        /// </summary>
        public AdView(string placementId, AdSize size) : base(placementId) { }
        public void LoadAd() => Load(AdViewDidLoad, AdViewDidFailWithError);

        /// <summary>A banner stays loaded while shown.</summary>
        public bool Show(AdPosition position)
        {
            if (!IsValid()) return false;
            Debug.Log("[Facebook] banner " + placementId + " shown at " + position);
            AdViewWillLogImpression?.Invoke();
            return true;
        }

        public new void Dispose()
        {
            if (!disposed) Debug.Log("[Facebook] banner " + placementId + " disposed");
            base.Dispose();
        }
    }
}
