/*
 * Plain stand-in for the GoogleMobileAds plug-in (ad service): a banner that loads at once and
 * prints a line to the console when shown, hidden or destroyed.
 */
using System;

namespace GoogleMobileAds.Api {
public class BannerView {
	public event EventHandler<EventArgs> AdLoaded;
// Never raised here: no user taps this banner
#pragma warning disable 0067
	public event EventHandler<EventArgs> AdOpened;
	public event EventHandler<EventArgs> AdClosing;
	public event EventHandler<EventArgs> AdClosed;
	public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 0067

	public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
	}

	// Loads at once
	public void LoadAd(AdRequest request) {
		if (AdLoaded != null) {
			AdLoaded(this, EventArgs.Empty);
		}
	}

	public void Show() {
		Console.Out.WriteLine("ads: banner shown");
	}

	public void Hide() {
		Console.Out.WriteLine("ads: banner hidden");
	}

	public void Destroy() {
		Console.Out.WriteLine("ads: banner destroyed");
	}
}
}
