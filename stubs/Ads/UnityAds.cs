// Stands in for Unity Ads (namespace UnityEngine.Advertisements): ready once initialized, shows nothing;
// a video shown with options reports that it was watched to the end (ShowResult.Finished).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private static bool _initialized;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string gameId, bool testMode)
		{
			_initialized = true;
		}

		public static bool IsReady()
		{
			return _initialized;
		}

		public static bool IsReady(string placementId)
		{
			return _initialized;
		}

		public static void Show()
		{
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(ShowResult.Finished);
			}
		}
	}
}
