// Stand-in for the Google Play services types that src/Com names: declarations only; nothing in
// the game calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
