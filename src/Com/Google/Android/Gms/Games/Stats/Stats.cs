namespace Com.Google.Android.Gms.Games.Stats
{
/// <summary>
/// Class Com.Google.Android.Gms.Games.Stats.PlayerStats. </summary>
/// <remarks>
/// Class Com.Google.Android.Gms.Games.Stats.PlayerStats.
/// </remarks>


public interface PlayerStats
{

/// <summary>
/// <para>Gets the average session length in minutes, or -1.0 if there is insufficient information. </para>
/// </summary>
/// <returns>
/// <para>The average session length. </para>
/// </returns>
	float getAverageSessionLength();

/// <summary>
/// <para>Gets the player's probability of churn, or -1.0 if there is insufficient information. </para>
/// </summary>
/// <returns>
/// <para>The probability that the player will churn. </para>
/// </returns>
	float getChurnProbability();

/// <summary>
/// <para>Gets the number of days since the player last played, or -1 if there is insufficient information. </para>
/// </summary>
/// <returns>
/// <para>The number of days since the player last played. </para>
/// </returns>
	int getDaysSinceLastPlayed();

/// <summary>
/// <para>Gets the number of purchases made, or -1 if there is insufficient information. </para>
/// </summary>
/// <returns>
/// <para>The number of purchases made. </para>
/// </returns>
	int getNumberOfPurchases();

/// <summary>
/// <para>Gets the lifetime number of sessions, or -1 if there is insufficient information. </para>
/// </summary>
/// <returns>
/// <para>The lifetime number of sessions. </para>
/// </returns>
	int getNumberOfSessions();

/// <summary>
/// <para>Gets the session percentile (how the player compares to their peers), or -1.0f if there is insufficient information. The range of the value is [0.0, 1.0], with 1.0 being the most engaged player. </para>
/// </summary>
/// <returns>
/// <para>The player's session percentile. </para>
/// </returns>
	float getSessionPercentile();

/// <summary>
/// <para>Gets the player's spend percentile compared to their peers (how much they usually spend on in-app purchases), or -1.0f if there is insufficient information. The range of the value is [0.0,1.0]. </para>
/// </summary>
/// <returns>
/// <para>The player's spend percentile. </para>
/// </returns>
	float getSpendPercentile();

/// <summary>
/// <para>Gets the player's probability for spending, or -1.0 if there is insufficient information. The range of the value is [0.0,1.0]. </para>
/// </summary>
/// <returns>
/// <para>The probability that the player will spend money on in-game purchases over the next 28 days. </para>
/// </returns>
	float getSpendProbability();

/// <summary>
/// <para>Gets the player's probability for being a high spender, or -1.0 if there is insufficient information. The range of the value is [0.0, 1.0]. </para>
/// </summary>
/// <returns>
/// <para>The probability that the player will spend $15 or more. </para>
/// </returns>
	float getHighSpenderProbability();

/// <summary>
/// <para>Gets the expected total spend in USD for the next 28 days, or -1.0 if there is insufficient information. </para>
/// </summary>
/// <returns>
/// <para>The expected total spend in USD for the next 28 days. </para>
/// </returns>
	float getTotalSpendNext28Days();
}

/// <summary>
/// Class Com.Google.Android.Gms.Games.Stats.Stats. </summary>
/// <remarks>
/// Class Com.Google.Android.Gms.Games.Stats.Stats.
/// </remarks>


public interface Stats
{

/// <summary>
/// <para>Asynchronous call to load the player stats. The callback's result object is a PlayerStatsResult and stats data can be accessed as a PlayerStats by calling PlayerStatsResult#getPlayerStats(). There is no time constraint on when this value is updated,unlike the call to GamesMetadata#loadGameInstances(GoogleApiClient). If forceReload is set to true, this function will fetch the most recent player stats from the server and will take longer to return. Finally, If an attempt to retrieve stats information from the server fails, the function will fall back on local, even stale, data. You can determine if the stats are local data by checking the local status code in the result object. </para>
/// </summary>
/// <returns>
/// <para>A PlayerStatsResult, which contains stats information about the player and the operation status. </para>
/// </returns>
	global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
}

/// <summary>
/// Class Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResult. </summary>
/// <remarks>
/// Class Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResult.
/// </remarks>


public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
{

/// <summary>
/// <para>Get the player stats information. </para>
/// </summary>
/// <returns>
/// <para>PlayerStats for the player. </para>
/// </returns>
	global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
}

}
