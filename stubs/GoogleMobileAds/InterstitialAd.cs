/*
 * Plain stand-in for the GoogleMobileAds plug-in (ad service): a full-screen ad that loads at once;
 * showing it prints a line to the console and the user closes it right away.
 */
using System;

namespace GoogleMobileAds.Api {
public class InterstitialAd {
	private bool loaded;

	public event EventHandler<EventArgs> AdLoaded;
	public event EventHandler<EventArgs> AdOpened;
	public event EventHandler<EventArgs> AdClosing;
	public event EventHandler<EventArgs> AdClosed;
// Never raised here: loading never fails and no user taps the ad
#pragma warning disable 0067
	public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
	public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 0067

	public InterstitialAd(string adUnitId) {
	}

	public void LoadAd(AdRequest request) {
		loaded = true;
		if (AdLoaded != null) {
			AdLoaded(this, EventArgs.Empty);
		}
	}

	public bool IsLoaded() {
		return loaded;
	}

	// Opens, then the user closes it
	public void Show() {
		Console.Out.WriteLine("ads: interstitial shown");
		if (AdOpened != null) {
			AdOpened(this, EventArgs.Empty);
		}
		if (AdClosing != null) {
			AdClosing(this, EventArgs.Empty);
		}
		if (AdClosed != null) {
			AdClosed(this, EventArgs.Empty);
		}
	}

	public void Destroy() {
		loaded = false;
		Console.Out.WriteLine("ads: interstitial destroyed");
	}
}
}
