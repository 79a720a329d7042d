/*
 * Internal platform hooks that build a platform configuration from client settings, fetch player
 * stats through a native client pointer and a callback, and create a token client.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration
		CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

		void GetPlayerStats(IntPtr apiClientPtr,
							Action<GooglePlayGames.BasicApi.CommonStatusCodes,
							GooglePlayGames.BasicApi.PlayerStats> callback);

		TokenClient CreateTokenClient(bool reset);
	}
}
