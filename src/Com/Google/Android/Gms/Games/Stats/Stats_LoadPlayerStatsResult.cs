/*
 * Result of a player-stats load, adding access to the loaded PlayerStats beside the inherited
 * status.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	} // Stats_LoadPlayerStatsResult
} // Com.Google.Android.Gms.Games.Stats
