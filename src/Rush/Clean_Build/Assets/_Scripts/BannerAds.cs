using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The banner ad of the Main Menu, shown at the bottom of the screen while the menu is up.
/// </summary>
public class BannerAds : MonoBehaviour
{
    public string adUnitId;
    private IGoogleMobileAdsBannerClient bannerView;

    /// <summary>
    /// adUnitId must be set before Start, which creates, loads and shows the banner.
    /// </summary>
    void Start()
    {
        bannerView = new BannerClient();
        bannerView.CreateBannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.ShowBannerView();
        print("[ BANNER ADS ] --> Banner requested.");
    }

    /// <summary>
    /// Call only after Start has run, since bannerView is set there.
    /// </summary>
    public void hideBannerView()
    {
        bannerView.HideBannerView();
        print("[ BANNER ADS ] --> Banner hidden.");
    }

    void OnDestroy()
    {
        bannerView.DestroyBannerView();
        print("[ BANNER ADS ] --> Banner destroyed.");
    }
}
