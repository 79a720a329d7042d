// Stand-in for the games-service plugin (GooglePlayGames, Com.Google.Android.Gms): the platform that signs in
// a local player and keeps the best score of each leaderboard for this run, and plain declarations of the
// types that the plugin pieces in src/ name and nothing calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		readonly Dictionary<string, long> best_scores = new Dictionary<string, long>();

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform();
		}

		/// <summary>
		/// Makes this platform the one that the Social calls reach.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			Instance ??= new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("Games service: signed in as the local player");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!best_scores.TryGetValue(board, out long best) || score > best)
			{
				best_scores[board] = score;
			}
			Console.WriteLine("Games service: score " + score + " reported to " + board + ", best " + best_scores[board]);
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			string best = best_scores.TryGetValue(board, out long score) ? score.ToString() : "none";
			Console.WriteLine("Games service: leaderboard " + board + ", best score " + best);
		}
	}

	public interface TokenClient
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public enum CommonStatusCodes
	{
	}

	public enum ResponseStatus
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}

	/// <summary>
	/// Holds a pointer to a native object.
	/// </summary>
	public abstract class BaseReferenceHolder
	{
		readonly IntPtr pointer;

		protected BaseReferenceHolder(IntPtr pointer)
		{
			this.pointer = pointer;
		}

		protected HandleRef SelfPtr()
		{
			return new HandleRef(this, pointer);
		}

		protected abstract void CallDispose(HandleRef selfPointer);
	}

	public class NativeVideoCapabilities
	{
		readonly IntPtr pointer;

		NativeVideoCapabilities(IntPtr pointer)
		{
			this.pointer = pointer;
		}

		public static NativeVideoCapabilities FromPointer(IntPtr pointer)
		{
			return pointer == IntPtr.Zero ? null : new NativeVideoCapabilities(pointer);
		}
	}
}

namespace GooglePlayGames.Native.Cwrapper
{
	public static class CommonErrorStatus
	{
		/// <summary>
		/// Above zero is success.
		/// </summary>
		public enum ResponseStatus
		{
			Unavailable = -1,
			Valid = 1
		}
	}

	/// <summary>
	/// The video-capture service is a device, absent here: it answers that it is unavailable, with no data.
	/// </summary>
	public static class VideoManager
	{
		public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
		{
		}

		public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self)
		{
			return CommonErrorStatus.ResponseStatus.Unavailable;
		}

		public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self)
		{
			return IntPtr.Zero;
		}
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
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
