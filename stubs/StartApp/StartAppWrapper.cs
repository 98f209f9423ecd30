// Stand-in for the StartApp ad SDK's Unity wrapper: nothing is served. A loaded ad is shown once,
// and each step is logged.
using UnityEngine;

namespace StartApp {
	public static class StartAppWrapper {
		private static bool loaded;

		public static void loadAd() {
			loaded = true;
			Debug.Log("StartApp: ad loaded");
		}

		public static void showAd() {
			Debug.Log(loaded ? "StartApp: ad shown" : "StartApp: no ad loaded");
			loaded = false;
		}

		/// <summary>
		/// Shows a loaded ad and says true; false tells the caller to handle the back key itself.
		/// </summary>
		public static bool onBackPressed(string gameObjectName) {
			if (!loaded)
				return false;
			showAd();
			return true;
		}
	}
}
