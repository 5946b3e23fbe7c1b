// Stand-in for the Google Play Games plug-in (not rebuilt here): the sign-in of one local player,
// whose id the host sets in the environment variable PLAYER_ID (else "local-player"), and the
// plug-in's types that src/GooglePlayGames and src/Com name (types only).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public const string PlayerIdSetting = "PLAYER_ID";
		public const string DefaultPlayerId = "local-player";

		/// <summary>Set only by a test: the next sign-ins answer false.</summary>
		public static bool TestSignInFails;

		static PlayGamesPlatform instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		/// <summary>Makes this the platform behind Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		/// <summary>The one-time code the game server's login turns into the same player each time.</summary>
		public string GetServerAuthCode()
		{
			return user.authenticated ? "auth-" + user.id : null;
		}

		public void SignOut()
		{
			user.authenticated = false;
			user.id = string.Empty;
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }
		public string id { get; internal set; } = string.Empty;

		/// <summary>Signs in the player named by the host's setting and answers at once.</summary>
		public void Authenticate(Action<bool> callback)
		{
			string player = Environment.GetEnvironmentVariable(PlayGamesPlatform.PlayerIdSetting);
			authenticated = !PlayGamesPlatform.TestSignInFails;
			id = authenticated ? (string.IsNullOrEmpty(player) ? PlayGamesPlatform.DefaultPlayerId : player) : string.Empty;
			callback(authenticated);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	internal class Marker
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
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
}
