// Stand-in for the Google Mobile Ads plug-in (AdmobManager's banner and interstitial, and the types
// the project's interfaces in src/GoogleMobileAds name): nothing is shown; it prints what it would show.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Console.WriteLine("ad: banner view " + adUnitId + " shown");

        public void Hide() => Console.WriteLine("ad: banner view " + adUnitId + " hidden");

        public void Destroy() => Console.WriteLine("ad: banner view " + adUnitId + " destroyed");
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId) { }

        /// <summary>The load ends at once, with OnAdLoaded.</summary>
        public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);

        public void Show() => Console.WriteLine("ad: interstitial view shown");
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
