namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface represents the callback events from an ad.
    /// </summary>
    internal interface IAdListener
    {
        #region Callback methods

        /// <summary>
        /// Called when an ad is received and loaded successfully.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed. An error message is delivered.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called just before dismissing an ad.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when an ad request is dismissed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user has left the app.
        /// </summary>
        void FireAdLeftApplication();

        #endregion
    }
}
