namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This is the client interface for interacting with InterstitialAd instances on the Android
    // side. Each method corresponds in name and functionality the relevant method in the
    // InterstitialAd class.
    interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(AdRequest request);
        /// <summary>
        /// Check IsLoaded before ShowInterstitial; LoadAd follows CreateInterstitialAd.
        /// </summary>
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
