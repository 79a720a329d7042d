using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
    /// <summary>
    /// Stats load result, carrying getStatus from Result alongside the stats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        // Returns a reference to the PlayerStats object held by this result.
        PlayerStats getPlayerStats();
    }
}
