// Empty stand-ins for the SDK types that the game's interface files name and nothing calls:
// the Facebook SDK's AccessToken and the Google Play services' result types.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }

    public class PlayerStats
    {
    }
}
