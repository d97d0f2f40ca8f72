namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// This interface represents the banner ad client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        #region Banner client methods

        /// <summary>
        /// Creates a banner view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads a new ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Displays the banner ad on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner ad from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner ad.
        /// </summary>
        void DestroyBannerView();

        #endregion
    }
}
