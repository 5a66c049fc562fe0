// Stand-in for the Google Mobile Ads SDK's rewarded video: showing a loaded video plays it to the end
// (OnAdRewarded, then OnAdClosed).
using System;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd : Ad
	{
		static RewardBasedVideoAd instance;
		public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		RewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			Load();
		}

		public void Show()
		{
			if (!Shown("Rewarded video " + adUnitId))
				return;
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
