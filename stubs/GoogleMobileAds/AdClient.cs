// Stand-in for the ads service behind the Google Mobile Ads plugin: nothing is served. A client
// keeps its ad's state (loaded, shown) and logs what the ad would do.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common {
	class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient {
		private readonly string kind;
		private bool loaded;
		private bool shown;

		public AdClient(string kind) {
			this.kind = kind;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {
			Log("created, " + adSize.Width + "x" + adSize.Height + " at " + position);
		}

		public void CreateInterstitialAd(string adUnitId) {
			Log("created");
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Log("loaded");
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void ShowBannerView() {
			if (!shown)
				Log("shown");
			shown = true;
		}

		public void HideBannerView() {
			if (shown)
				Log("hidden");
			shown = false;
		}

		public void DestroyBannerView() {
			HideBannerView();
			loaded = false;
		}

		/// <summary>
		/// An interstitial is shown once; it must be loaded again before the next show.
		/// </summary>
		public void ShowInterstitial() {
			Log(loaded ? "shown" : "not loaded");
			loaded = false;
		}

		public void DestroyInterstitial() {
			loaded = false;
		}

		void Log(string what) {
			Debug.Log("AdMob " + kind + ": " + what);
		}
	}
}
