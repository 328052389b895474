// Stands in for the Chartboost ads SDK (namespace ChartboostSDK): a rewarded video caches at once, shows nothing and completes at once.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		private CBLocation()
		{
		}

		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		private static bool _rewardedVideoCached;

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static bool hasRewardedVideo(CBLocation location)
		{
			return _rewardedVideoCached;
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			_rewardedVideoCached = true;
		}

		public static void showRewardedVideo(CBLocation location)
		{
			_rewardedVideoCached = false;
			didCompleteRewardedVideo?.Invoke(location, 0);
		}
	}
}
