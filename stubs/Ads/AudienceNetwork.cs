// Stands in for the Audience Network ads SDK (namespace AudienceNetwork; its AdHandler is the game's own file in
// src/AudienceNetwork/): ads load at once (the DidLoad callback) and show nothing. No AdPosition type here.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize
	{
		BANNER_HEIGHT_50
	}

	public class AdView
	{
		public AdView(string placementId, AdSize size)
		{
		}

		public Action AdViewDidLoad { get; set; }

		public Action<string> AdViewDidFailWithError { get; set; }

		public Action AdViewWillLogImpression { get; set; }

		public Action AdViewDidClick { get; set; }

		public void Register(GameObject gameObject)
		{
		}

		public void LoadAd()
		{
			if (AdViewDidLoad != null)
			{
				AdViewDidLoad();
			}
		}

		public void Show(double y)
		{
		}

		public void Dispose()
		{
		}
	}

	public class InterstitialAd
	{
		public InterstitialAd(string placementId)
		{
		}

		public Action InterstitialAdDidLoad { get; set; }

		public Action<string> InterstitialAdDidFailWithError { get; set; }

		public Action InterstitialAdWillLogImpression { get; set; }

		public Action InterstitialAdDidClick { get; set; }

		public void Register(GameObject gameObject)
		{
		}

		public void LoadAd()
		{
			if (InterstitialAdDidLoad != null)
			{
				InterstitialAdDidLoad();
			}
		}

		public void Show()
		{
		}

		public void Dispose()
		{
		}
	}
}
