namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// This interface represents the interstitial ad client.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        #region Interstitial client methods

        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads a new ad. 
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Gets a bool value indicating whether an ad is loaded for the interstitial view.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Displays the interstitial ad if it is ready to be displayed. Check IsLoaded() first before 
        /// calling this method.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();

        #endregion
    }
}
