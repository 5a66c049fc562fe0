// Stand-in for the Google Mobile Ads SDK's rewarded video: loads at once for a non-empty unit id, fails
// on the next frame for an empty one; showing a loaded video plays it to the end (OnAdRewarded, then
// OnAdClosed) and it must be loaded again.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

		string adUnitId;
		bool loaded;

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		RewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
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
				Debug.Log("Rewarded video not loaded, nothing shown");
				return;
			}
			loaded = false;
			Debug.Log("Rewarded video " + adUnitId + " watched to the end");
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
