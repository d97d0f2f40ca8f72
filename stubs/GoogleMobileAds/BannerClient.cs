// Stand-in for the Google Mobile Ads service's banner client: it implements the plug-in's IGoogleMobileAdsBannerClient,
// logs each call and makes no network call. IsShowing is the banner on the device's screen, which the host shows.
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public class BannerClient : IGoogleMobileAdsBannerClient
    {
        public static bool IsShowing { get; private set; }

        private string adUnitId;

        /// <summary>
        /// The size argument is ignored here, unlike the plug-in's client, which sizes the banner
        /// by it.
        /// </summary>
        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[ BANNER CLIENT ] --> Created banner " + adUnitId + " at the " + position + ".");
        }

        /// <summary>
        /// The request is ignored and nothing is fetched, unlike the plug-in's client, which asks
        /// the ad service for a banner.
        /// </summary>
        public void LoadAd(AdRequest request) { Debug.Log("[ BANNER CLIENT ] --> Loaded banner " + adUnitId + "."); }

        public void ShowBannerView()
        {
            IsShowing = true;
            Debug.Log("[ BANNER CLIENT ] --> Banner shown.");
        }

        public void HideBannerView()
        {
            IsShowing = false;
            Debug.Log("[ BANNER CLIENT ] --> Banner hidden.");
        }

        public void DestroyBannerView()
        {
            IsShowing = false;
            Debug.Log("[ BANNER CLIENT ] --> Banner destroyed.");
        }
    }
}
