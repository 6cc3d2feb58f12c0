/*
 * Small working replacement for the SmartLocalization plug-in: names one language by its code,
 * which is also the name of its file in Resources/Languages.
 */
namespace SmartLocalization {
public class SmartCultureInfo {
	public string languageCode;

	public SmartCultureInfo(string languageCode) {
		this.languageCode = languageCode;
	}
}
}
