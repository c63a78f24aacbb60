/*
 * Static build settings. The static constructor runs init, which, when release is true, switches
 * the API URL to production, the language to the device language and debug logging off.
 */
using UnityEngine;

public static class Property {
	
	public static string BundleIdentifier = "jp.example.runner";

	public static string DEVELOPMENT_API_URL = "http://stg.api.runner.example/";
	public static string PRODUCTION_API_URL = "http://api.runner.example/";
	public static string ApiUrl = DEVELOPMENT_API_URL;
	public static string SAVE_VERSION = "10011";

	public static bool release = true;
	public static SystemLanguage language = SystemLanguage.Japanese;
	public static bool debugLog = true;

	public static Vector3 screen = new Vector3 (480, 800, 0);

	static Property() {
		init();
	}

	public static string SaveVersion()
	{
		// With SAVE_VERSION "10011", this returns "10011_".
		return SAVE_VERSION + "_";
	}

	public static void init () {
		if (release) {
			SAVE_VERSION = "10011";
			language = Application.systemLanguage;
			debugLog = false;
			ApiUrl = PRODUCTION_API_URL;
		}
	}
}
