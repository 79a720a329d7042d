/*
 * Delegate for handlers that receive a turn-based match and an auto-launch flag.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate(
		TurnBasedMatch match,
		bool shouldAutoLaunch);
}
