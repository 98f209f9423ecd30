using GoogleMobileAds.Api;

/// <summary>
/// AdMob ads of the game: one banner at the bottom and one interstitial, through the plugin's API.
/// </summary>
public static class GoogleMobileAdsScript {
	// The app's ad unit ids go here.
	private const string bannerAdUnitId = "banner-ad-unit-id";
	private const string interstitialAdUnitId = "interstitial-ad-unit-id";

	private static BannerView bannerView;
	private static InterstitialAd interstitial;

	public static void RequestInterstitial() {
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Replaces the banner of an earlier scene.
	/// </summary>
	public static void CreateBanner() {
		if (bannerView != null) {
			bannerView.Destroy();
		}
		bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowBanner() {
		if (bannerView != null) {
			bannerView.Show();
		}
	}

	public static void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	/// <summary>
	/// An interstitial that has not loaded yet is not shown.
	/// </summary>
	public static void ShowInterstitial() {
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
}
