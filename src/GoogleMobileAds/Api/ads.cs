namespace GoogleMobileAds.Api
{
/// <summary>
/// Enum GoogleMobileAds.Api.AdPosition. </summary>
public enum AdPosition
{
	/// <summary>
	/// <para>Positions the ad at the top of the screen. </para>
	/// </summary>
	Top = 0,
	/// <summary>
	/// <para>Positions the ad at the bottom of the screen. </para>
	/// </summary>
	Bottom = 1,
	/// <summary>
	/// <para>Positions the ad at the top left of the screen. </para>
	/// </summary>
	TopLeft = 2,
	/// <summary>
	/// <para>Positions the ad at the top right of the screen. </para>
	/// </summary>
	TopRight = 3,
	/// <summary>
	/// <para>Positions the ad at the bottom left of the screen. </para>
	/// </summary>
	BottomLeft = 4,
	/// <summary>
	/// <para>Positions the ad at the bottom right of the screen. </para>
	/// </summary>
	BottomRight = 5,
	/// <summary>
	/// <para>Positions the ad at the center of the screen. </para>
	/// </summary>
	Center = 6,
}
/// <summary>
/// Enum GoogleMobileAds.Api.Gender. </summary>
/// <java-name>
/// com/google/android/gms/ads/request
/// </java-name>
public enum Gender
{
	/// <java-name>
	/// UNKNOWN
	/// </java-name>
	Unknown = 0,
	/// <java-name>
	/// MALE
	/// </java-name>
	Male = 1,
	/// <java-name>
	/// FEMALE
	/// </java-name>
	Female = 2,
}
}
