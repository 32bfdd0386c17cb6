// Stand-in for the StartApp ad service's plug-in: each call prints a line; an ad is always received,
// and the back press is never taken for an ad.
using System;

namespace StartApp {

	public class StartAppWrapper {
		public interface AdEventListener {
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public static void loadAd(AdEventListener listener) {
			Console.WriteLine("[startapp] loadAd(listener)");
			listener.onReceiveAd();
		}

		public static void loadAd() { Console.WriteLine("[startapp] loadAd"); }

		public static void showAd() { Console.WriteLine("[startapp] showAd"); }

		public static bool onBackPressed(string gameObjectName) {
			Console.WriteLine("[startapp] onBackPressed " + gameObjectName);
			return false;
		}
	}
}
