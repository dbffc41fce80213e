using UnityEngine;
using GoogleMobileAds.Api;


public class AdmobManager : MonoBehaviour
{
		BannerView bannerView;

		/// <summary>
		/// Each call replaces the kept top banner with a new one, so HideAdmobBanner can hide it.
		/// </summary>
		void RequestBanner ()
		{
				string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		UnityEngine.Debug.Log(adUnitId);
				if (bannerView != null)
						bannerView.Destroy ();
				bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Top);
				// Requests from the simulator and the listed device are served as test ads.
				AdRequest request = new AdRequest.Builder ()
						.AddTestDevice(AdRequest.TestDeviceSimulator)
						.AddTestDevice("YOUR_TEST_DEVICE_ID")
						.Build ();
				bannerView.LoadAd (request);
		}

		/// <summary>
		/// Builds a fresh interstitial on every call, loads it and shows it once it has loaded.
		/// </summary>
		void RequestInterstitial ()
		{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
				// Initialize an InterstitialAd.
		InterstitialAd interstitial = new InterstitialAd(adUnitId); 
				// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
		.AddTestDevice(AdRequest.TestDeviceSimulator)
		.AddTestDevice("YOUR_TEST_DEVICE_ID")
		.Build();
				// Load the interstitial with the request; it is shown when the load ends.
		interstitial.OnAdLoaded += (sender, args) => interstitial.Show();
		interstitial.LoadAd(request);
		}

		public void ShowAdmobBanner ()
		{
				RequestBanner ();
		}

		public void HideAdmobBanner ()
		{
				if (bannerView != null)
						bannerView.Hide ();
		}

		public void ShowAdmobInterstitial ()
		{
				RequestInterstitial ();
		}

}
