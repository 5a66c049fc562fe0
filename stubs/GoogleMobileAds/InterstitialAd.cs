// Stand-in for the Google Mobile Ads SDK's interstitial: loads at once for a non-empty unit id, fails
// on the next frame for an empty one; showing it only logs, and it must be loaded again.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (!loaded)
				Host.NextFrame(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: empty ad unit id" }));
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("Interstitial " + adUnitId + " not loaded, nothing shown");
				return;
			}
			loaded = false;
			Debug.Log("Interstitial " + adUnitId + " shown");
		}
	}
}
