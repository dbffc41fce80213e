namespace GoogleMobileAds.Api
{
/// <summary>
/// Interface GoogleMobileAds.Api.ICustomInAppPurchase. </summary>
/// <java-name>
/// com/google/android/gms/ads/purchase/CustomInAppPurchase
/// </java-name>
public interface ICustomInAppPurchase
{
/// <java-name>
/// getProductId
/// </java-name>
	string ProductId {get; }
/// <java-name>
/// recordResolution
/// </java-name>
	void RecordResolution(GoogleMobileAds.Api.PurchaseResolutionType resolution);
}
/// <summary>
/// Interface GoogleMobileAds.Api.ICustomInAppPurchaseProcessor. </summary>
/// <java-name>
/// com/google/android/gms/ads/purchase/CustomInAppPurchaseProcessor
/// </java-name>
public interface ICustomInAppPurchaseProcessor
{
/// <java-name>
/// processInAppPurchase
/// </java-name>
	void ProcessInAppPurchase(GoogleMobileAds.Api.ICustomInAppPurchase purchase);
}
/// <summary>
/// Interface GoogleMobileAds.Api.IDefaultInAppPurchaseProcessor. </summary>
/// <java-name>
/// com/google/android/gms/ads/purchase/DefaultInAppPurchaseProcessor
/// </java-name>
public interface IDefaultInAppPurchaseProcessor
{
/// <java-name>
/// processCompletedInAppPurchase
/// </java-name>
	void ProcessCompletedInAppPurchase(GoogleMobileAds.Api.IInAppPurchaseResult result);
/// <java-name>
/// isValidPurchase
/// </java-name>
	bool IsValidPurchase(string sku);
/// <java-name>
/// getAndroidPublicKey
/// </java-name>
	string AndroidPublicKey {get; }
}
/// <summary>
/// Interface GoogleMobileAds.Api.IInAppPurchaseResult. </summary>
/// <java-name>
/// com/google/android/gms/ads/purchase/InAppPurchaseResult
/// </java-name>
public interface IInAppPurchaseResult
{
/// <java-name>
/// getProductId
/// </java-name>
	string ProductId {get; }
/// <java-name>
/// finishPurchase
/// </java-name>
	void FinishPurchase();
}
/// <summary>
/// Enum GoogleMobileAds.Api.NativeAdType. </summary>
/// <java-name>
/// com/google/android/gms/ads/mediation/NativeAdOptions
/// </java-name>
public enum NativeAdType
{
	/// <summary>
	/// <para>Native Content Ad that can be used for displaying custom templates. To create an ad unit visit "https://apps.admob.com/". </para>
	/// </summary>
	CustomTemplate = 0,
}
/// <java-name>
/// PurchaseResolutionType
/// </java-name>
public enum PurchaseResolutionType
{
	/// <java-name>
	/// FAILURE
	/// </java-name>
	Failure = 0,
	/// <java-name>
	/// SUCCESS
	/// </java-name>
	Success = 1,
	/// <java-name>
	/// CANCELLED
	/// </java-name>
	Cancelled = 2,
	/// <java-name>
	/// INVALID_PRODUCT
	/// </java-name>
	InvalidProduct = 3,
}
}
