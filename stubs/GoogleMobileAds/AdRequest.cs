/*
 * Plain stand-in for the GoogleMobileAds plug-in (ad service): a request for an ad, made with
 * its Builder. Nothing is sent anywhere, so the builder keeps none of its options.
 */
namespace GoogleMobileAds.Api {
public class AdRequest {
	public const string TestDeviceSimulator = "SIMULATOR";

	private AdRequest() {
	}

	public class Builder {
		public Builder AddTestDevice(string deviceId) {
			return this;
		}

		public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) {
			return this;
		}

		public Builder AddExtra(string key, string value) {
			return this;
		}

		public AdRequest Build() {
			return new AdRequest();
		}
	}
}
}
