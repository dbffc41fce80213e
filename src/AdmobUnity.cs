using UnityEngine;
using admob;

public class AdmobUnity : MonoBehaviour
{

		public enum FreeItem
		{
				Red,
				ChestGem,
				Lives
		}

		/// <summary>
		/// Set by Initialize and ShowBanner, cleared by HideBanner.
		/// </summary>
		public static bool isBannerShowing;

		void Start ()
		{
				Initialize ();
		}

		public static void Initialize ()
		{
				// Registers the banner and interstitial unit IDs; must run before the show and
				// load calls below.
				Admob.Instance ().initAdmob ("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID"); //Banner, Interstitial
				Admob.Instance ().showBannerRelative (AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
				isBannerShowing = true;
				Admob.Instance ().loadInterstitial ();
				Admob.Instance ().loadRewardedVideo ("YOUR_REWARDED_AD_UNIT_ID");
	
		}

		public static void ShowInterstitial ()
		{
				// Shows the interstitial loaded before (by Initialize at first), then loads the next.
				Admob.Instance ().showInterstitial ();
				Admob.Instance ().loadInterstitial ();
		}
	
		public static void HideBanner ()
		{
				if (!isBannerShowing)
						return;	
				isBannerShowing = false;
				admob.Admob.Instance ().removeBanner ("defaultBanner");// destroy the banner
	
		}

		public static void ShowBanner ()
		{
				if (isBannerShowing)
						return;
				isBannerShowing = true;
				admob.Admob.Instance ().showBannerRelative (AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
		}


}
