// Stand-in for the Google Mobile Ads plugin's Api classes that the game's ad script calls. Each ad
// goes through its client (AdClient.cs), as in the plugin.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize(int width, int height) {
			Width = width;
			Height = height;
		}

		public int Width { get; }

		public int Height { get; }
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		private readonly IGoogleMobileAdsBannerClient client = new AdClient("banner");

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) {
			client.LoadAd(request);
		}

		public void Show() {
			client.ShowBannerView();
		}

		public void Hide() {
			client.HideBannerView();
		}

		public void Destroy() {
			client.DestroyBannerView();
		}
	}

	public class InterstitialAd {
		private readonly IGoogleMobileAdsInterstitialClient client = new AdClient("interstitial");

		public InterstitialAd(string adUnitId) {
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) {
			client.LoadAd(request);
		}

		public bool IsLoaded() {
			return client.IsLoaded();
		}

		public void Show() {
			client.ShowInterstitial();
		}
	}
}
