/*
 * Sends the device's share, store, Facebook and YouTube calls by name to one Java plugin object,
 * passing each method's arguments through unchanged.
 */
using UnityEngine;

/// <summary>
/// The device's share, store, Facebook and YouTube calls, each one sent to the Java plugin.
/// </summary>
public class NativeCalls {
	private static AndroidJavaObject plugin;

	/// <summary>
	/// Runs once before the first call to this class, fetching the plugin object from the Java
	/// class's static instance method; every call after that uses it.
	/// </summary>
	static NativeCalls() {
		var pluginClass = new AndroidJavaClass("com.nativecalls.NativeCallsPlugin");
		plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
	}

	public static void openYoutube(string videoId) {
		plugin.Call("openYoutube", videoId);
	}

	public static void openMarketApp(string appId) {
		plugin.Call("openMarketApp", appId);
	}

	public static void shareUrlOnFacebook(string url) {
		plugin.Call("shareUrlOnFacebook", url);
	}

	public static void tweet(string text) {
		plugin.Call("tweet", text);
	}

	public static void openSharer(string subject, string text, string chooserTitle) {
		plugin.Call("openSharer", subject, text, chooserTitle);
	}

	public static void openFacebook(string pageId) {
		plugin.Call("openFacebook", pageId);
	}

	public static void openMarketPublisher(string publisher) {
		plugin.Call("openMarketPublisher", publisher);
	}
}
