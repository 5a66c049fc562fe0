// Stand-in for the Google Mobile Ads SDK: the ad request and the event arguments the ads raise.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
