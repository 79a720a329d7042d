/*
 * Declares a player-stats load that returns a pending result, given a client and a flag.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
	public interface Stats
	{
	    PendingResult<Stats_LoadPlayerStatsResultObject>
	        loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
