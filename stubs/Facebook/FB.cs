// Stands in for the Facebook SDK (namespace Facebook.Unity, class FB): a plain sign-in for one local player, named by
// the environment variable STUB_FB_PLAYER (default "local-player"); a share answers for that player alone.
// Sign-in and share answer at once.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		private static bool _loggedIn;

		private static string Player
		{
			get
			{
				string name = Environment.GetEnvironmentVariable("STUB_FB_PLAYER");
				return string.IsNullOrEmpty(name) ? "local-player" : name;
			}
		}

		public static bool IsLoggedIn
		{
			get { return _loggedIn; }
		}

		// Signs the local player in and answers with its id.
		public static void LogIn(Action<string> onLoggedIn)
		{
			_loggedIn = true;
			if (onLoggedIn != null)
			{
				onLoggedIn(Player);
			}
		}

		// Shared when signed in.
		public static void ShareLink(string url, Action<bool> onShared)
		{
			if (onShared != null)
			{
				onShared(_loggedIn);
			}
		}
	}
}
