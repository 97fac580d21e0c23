// Stand-in for Google Mobile Ads (GoogleMobileAds.Api). Not the SDK: each load is printed; a loaded
// interstitial shows once (printed) and closes on the next frame, raising OnAdClosed then, as the
// SDK raises its events later; a shown ad must be loaded again.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // raised when the player taps the ad, which no stand-in player does
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            UnityEngine.Debug.Log("Interstitial ad loaded: " + adUnitId);
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            UnityEngine.Debug.Log("Interstitial ad shown: " + adUnitId);
            UnityEngine.EngineLoop.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
