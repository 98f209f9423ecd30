namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This is the client interface for interacting with BannerView instances on the Android side.
    // Each method corresponds the relevant method in the BannerView class.
    interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// The other methods act on the view made here, so this is called first.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
