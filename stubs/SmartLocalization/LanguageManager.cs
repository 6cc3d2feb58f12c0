/*
 * Small working replacement for the SmartLocalization plug-in: loads Resources/Languages/<code>.txt
 * (one key=value a line) from the application folder and hands out its texts by key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SmartLocalization {
public class LanguageManager {
	private static LanguageManager instance;

	public string defaultLanguage = "en";

	// Texts of the language loaded last
	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public static LanguageManager Instance {
		get {
			if (instance == null) {
				instance = new LanguageManager();
			}
			return instance;
		}
	}

	private LanguageManager() {
	}

	// Loads the file for this code; nothing changes when there is none
	public void ChangeLanguage(string languageCode) {
		if (!HasLanguageFile(languageCode)) {
			return;
		}
		Dictionary<string, string> loaded = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(GetLanguageFilePath(languageCode))) {
			if (line.Trim().Length == 0) {
				continue;
			}
			int split = line.IndexOf('=');
			if (split < 0) {
				continue;
			}
			loaded[line.Substring(0, split).Trim()] = line.Substring(split + 1);
		}
		texts = loaded;
	}

	public void ChangeLanguage(SmartCultureInfo cultureInfo) {
		if (cultureInfo != null) {
			ChangeLanguage(cultureInfo.languageCode);
		}
	}

	// The system culture's language, or null when there is no file for it
	public SmartCultureInfo GetSupportedSystemLanguage() {
		string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		if (!HasLanguageFile(code)) {
			return null;
		}
		return new SmartCultureInfo(code);
	}

	public bool IsLanguageSupported(SmartCultureInfo cultureInfo) {
		return cultureInfo != null && HasLanguageFile(cultureInfo.languageCode);
	}

	// Null when the key is missing
	public string GetTextValue(string key) {
		string value;
		if (key != null && texts.TryGetValue(key, out value)) {
			return value;
		}
		return null;
	}

	private static bool HasLanguageFile(string languageCode) {
		return !string.IsNullOrEmpty(languageCode) && File.Exists(GetLanguageFilePath(languageCode));
	}

	private static string GetLanguageFilePath(string languageCode) {
		return Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", languageCode + ".txt");
	}
}
}
