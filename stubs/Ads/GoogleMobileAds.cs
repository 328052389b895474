// Stands in for Google Mobile Ads (namespace GoogleMobileAds.Api): every ad loads at once (OnAdLoaded) and shows
// nothing; an interstitial shown opens and closes at once; a rewarded video shown reports its reward (OnAdRewarded).
using System;

namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Male
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdSize
	{
		private AdSize()
		{
		}

		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public Builder AddKeyword(string keyword)
			{
				return this;
			}

			public Builder SetGender(Gender gender)
			{
				return this;
			}

			public Builder SetBirthday(DateTime birthday)
			{
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }

		public double Amount { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			if (OnAdLoaded != null)
			{
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void Destroy()
		{
		}
	}

	public class InterstitialAd
	{
		private bool _loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			_loaded = true;
			if (OnAdLoaded != null)
			{
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return _loaded;
		}

		public void Show()
		{
			if (!_loaded)
			{
				return;
			}
			_loaded = false;
			if (OnAdOpening != null)
			{
				OnAdOpening(this, EventArgs.Empty);
			}
			if (OnAdClosed != null)
			{
				OnAdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			_loaded = false;
		}
	}

	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

		private bool _loaded;

		public event EventHandler<Reward> OnAdRewarded;

		private RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance
		{
			get { return _instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			_loaded = true;
		}

		public bool IsLoaded()
		{
			return _loaded;
		}

		// Watched to the end: the reward is reported at once.
		public void Show()
		{
			if (!_loaded)
			{
				return;
			}
			_loaded = false;
			if (OnAdRewarded != null)
			{
				OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
			}
		}
	}
}
