/*
 * Plain stand-in for the GoogleMobileAds plug-in (ad service): the size of a banner.
 */
namespace GoogleMobileAds.Api {
public class AdSize {
	// Full screen width, height picked by the service
	public static readonly AdSize SmartBanner = new AdSize();

	private AdSize() {
	}
}
}
