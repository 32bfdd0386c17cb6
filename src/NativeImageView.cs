/*
 * The static constructor looks up an Android Java plugin class and fetches its instance, logging
 * any failure; openImage forwards a url and name to it, doing nothing if that lookup failed.
 */
using UnityEngine;

public class NativeImageView {

	private static AndroidJavaObject plugin;
	
	static NativeImageView() {
			try {
					AndroidJavaClass cls = new AndroidJavaClass("com.erenalp54.imageview4u.Plugin");
					plugin = cls.CallStatic<AndroidJavaObject>("instance");
			}
			catch (System.Exception e) {
					Debug.LogError (e.Message);
			}
	}

	public static void openImage(string url) {
		// Passes the literal string "null", not a null reference.
		openImage (url, "null");
	}

	public static void openImage(string url, string name) {
		if (plugin != null) {
			plugin.Call ("openImage", url, name);
		}
	}
	
}
