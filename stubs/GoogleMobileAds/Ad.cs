// Stand-in for what the Google Mobile Ads SDK's two ad kinds share: a unit id that loads at once
// when it is not empty and fails on the next frame when it is; a shown ad must be loaded again.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public abstract class Ad
	{
		protected string adUnitId;
		bool loaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected void Load()
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (!loaded)
				Host.NextFrame(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: empty ad unit id" }));
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary>Logs what is shown; false when nothing was loaded.</summary>
		protected bool Shown(string what)
		{
			Debug.Log(what + (loaded ? " shown" : " not loaded, nothing shown"));
			bool shown = loaded;
			loaded = false;
			return shown;
		}
	}
}
