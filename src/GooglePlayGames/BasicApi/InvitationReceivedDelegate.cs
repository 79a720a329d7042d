/*
 * Delegate for handlers that receive an invitation and an auto-accept flag.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(
		Invitation invitation,
		bool shouldAutoAccept);
}
