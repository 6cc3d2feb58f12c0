/*
 * Plain stand-in for the GoogleMobileAds plug-in (ad service): where a banner sits on the screen.
 */
namespace GoogleMobileAds.Api {
public enum AdPosition {
	Top
}
}
