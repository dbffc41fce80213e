namespace GoogleMobileAds.Common
{
/// <summary>
/// Interface GoogleMobileAds.Common.IAdLoaderClient. </summary>
/// <java-name>
/// com/google/android/gms/ads/AdLoader
/// </java-name>
public interface IAdLoaderClient
{
/// <java-name>
/// loadAd
/// </java-name>
	void LoadAd(GoogleMobileAds.Api.AdRequest request);
	/// <summary>
	/// LoadAd returns nothing. A failed load is reported only by raising this event, with the
	/// details in its event arguments.
	/// </summary>
	event System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
/// <java-name>
/// onCustomNativeTemplateAdLoaded
/// </java-name>
	event System.EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
}
/// <summary>
/// Interface GoogleMobileAds.Common.IBannerClient. </summary>
/// <java-name>
/// com/google/android/gms/ads/AdView
/// </java-name>
public interface IBannerClient
{
/// <java-name>
/// createBannerView
/// </java-name>
	void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position);
/// <java-name>
/// createBannerView
/// </java-name>
	void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y);
/// <java-name>
/// loadAd
/// </java-name>
	void LoadAd(GoogleMobileAds.Api.AdRequest request);
/// <java-name>
/// showBannerView
/// </java-name>
	void ShowBannerView();
/// <java-name>
/// hideBannerView
/// </java-name>
	void HideBannerView();
/// <java-name>
/// destroyBannerView
/// </java-name>
	void DestroyBannerView();
	/// <summary>
	/// A banner load ends in either OnAdLoaded or OnAdFailedToLoad. Handlers should be attached
	/// before calling LoadAd, because a C# event does not replay earlier raises to late
	/// subscribers.
	/// </summary>
	event System.EventHandler<System.EventArgs> OnAdLoaded;
	event System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
	/// <summary>
	/// This event and the two below carry plain EventArgs with no payload. Handlers can tell only
	/// which event fired, not which banner or position raised it.
	/// </summary>
	event System.EventHandler<System.EventArgs> OnAdOpening;
	event System.EventHandler<System.EventArgs> OnAdClosed;
	/// <summary>
	/// Raised when an ad interaction takes the user out of the app, which comes after OnAdOpening
	/// in the usual open sequence.
	/// </summary>
	event System.EventHandler<System.EventArgs> OnAdLeavingApplication;
}
/// <summary>
/// Interface GoogleMobileAds.Common.ICustomNativeTemplateClient. </summary>
/// <java-name>
/// com/google/android/gms/ads/formats/NativeCustomTemplateAd
/// </java-name>
public interface ICustomNativeTemplateClient
{
/// <summary>
/// <para>Gets the template id for the associated native custom template ad. </para>
/// </summary>
/// <java-name>
/// getCustomTemplateId
/// </java-name>
	string GetTemplateId();
/// <java-name>
/// getImage
/// </java-name>
	byte[] GetImageByteArray(string key);
/// <java-name>
/// getAvailableAssetNames
/// </java-name>
	global::System.Collections.Generic.List<string> GetAvailableAssetNames();
/// <java-name>
/// getText
/// </java-name>
	string GetText(string key);
/// <java-name>
/// performClick
/// </java-name>
	void PerformClick(string assetName);
/// <java-name>
/// recordImpression
/// </java-name>
	void RecordImpression();
}
}
