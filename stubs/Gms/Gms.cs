// Stand-in for the Android Google Play services types (Com.Google.Android.Gms) that src/'s interfaces name; bare declarations, nothing calls them.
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
