// Stand-in for the Google Mobile Ads SDK's interstitial: showing it only logs.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}

		public void Show()
		{
			Shown("Interstitial " + adUnitId);
		}
	}
}
