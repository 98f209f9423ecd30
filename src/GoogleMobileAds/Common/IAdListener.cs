namespace GoogleMobileAds.Common
{
    // This is the listener interface that any client listener should implement.
    // The methods are aligned with the AdListener methods in the Android SDK
    // Source: http://developer.android.com/reference/com/google/android/gms/ads/AdListener.html
    interface IAdListener
    {
        /// <summary>
        /// Each Fire method raises the matching ad event, so implementers must provide all six.
        /// </summary>
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
