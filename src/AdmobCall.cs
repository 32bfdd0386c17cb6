/*
 * Exposes a shared Android Java plugin object through static wrappers for banner ads,
 * interstitials and opening a URI. The static constructor fetches the plugin instance once, before
 * any wrapper runs, and each wrapper forwards its arguments to a named Java method on it.
 */
using UnityEngine;

public enum AdPosition {
    TOP_CENTER,
    TOP_LEFT,
    TOP_RIGHT,
    MIDDLE_CENTER,
    MIDDLE_LEFT,
    MIDDLE_RIGHT,
    BOTTOM_CENTER,
    BOTTOM_LEFT,
    BOTTOM_RIGHT
}

public enum AdSize {
    BANNER,
    MEDIUM_RECTANGLE,
    FULL_BANNER,
    LEADERBOARD,
	  WIDE
}


public class AdmobCall {
    private static AndroidJavaObject plugin;
    static AdmobCall() {
	
		    // obtain a reference to the AdmobPlugin class
		    var pluginClass = new AndroidJavaClass("com.velsadex.admobunityplugin.AdmobPlugin");
		    plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
    }

    public static void InitBannerAd(string adUid, AdSize size, AdPosition position) {
    		// GetHashCode on these enums yields their declaration index, e.g. BOTTOM_LEFT is 7 and
    		// WIDE is 4, so reordering members changes what the Java side receives.
    		plugin.Call("initBannerAd", adUid, size.GetHashCode(), position.GetHashCode());
    }

    public static void ShowBannerAd() {
    		plugin.Call("showAd");
    }

    public static void HideBannerAd() {
    		plugin.Call("hideAd");
    }

    public static void SetPosition(AdPosition position) {
    		plugin.Call("setPosition", position.GetHashCode());
    }

    public static void AddTestDevice(string id) {
   	 		plugin.Call("addTestDevice", id);
    }

    public static void GetInterstitial (string adUid) {
    		plugin.Call("getInterstitial", adUid);
    }

    public static void ShowInterstitial () {
    		plugin.Call("showInterstitial");
    }

   	 public static void OpenActivity(string uri) {
       plugin.Call("openActivity", uri);
   	 }


}
