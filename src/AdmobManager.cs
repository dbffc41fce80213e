using UnityEngine;
using GoogleMobileAds.Api;


public class AdmobManager : MonoBehaviour
{
		public AdmobManager ()
		{
		}

		BannerView bannerView;

		/// <summary>
		/// Each call creates a new top banner and keeps it, so HideAdmobBanner can hide it.
		/// </summary>
		void RequestBanner ()
		{
				string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		UnityEngine.Debug.Log(adUnitId);
				bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Top);
				// Requests from the simulator and the listed device are served as test ads.
				AdRequest request = new AdRequest.Builder ()
						.AddTestDevice(AdRequest.TestDeviceSimulator)
						.AddTestDevice("YOUR_TEST_DEVICE_ID")
						.Build ();
				bannerView.LoadAd (request);
		}

		/// <summary>
		/// Builds a fresh interstitial on every call and requests load and show in the same step.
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
				// Load the interstitial with the request.
		interstitial.LoadAd(request);
        interstitial.Show();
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
