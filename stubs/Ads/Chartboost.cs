// Stands in for the Chartboost ads SDK (namespace ChartboostSDK): a rewarded video caches at once and shows nothing.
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
		}
	}
}
