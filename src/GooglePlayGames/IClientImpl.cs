/*
 * Declares the platform-specific pieces behind the Play Games client: building a platform
 * configuration, creating a token client for a player id, and fetching player stats for a native
 * API client pointer, with the status and stats delivered to a callback.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		PlatformConfiguration CreatePlatformConfiguration();

		TokenClient CreateTokenClient(string playerId, bool reset);

		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	}
}
