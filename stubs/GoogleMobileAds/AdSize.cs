// Stand-in for the Google Mobile Ads plug-in's AdSize (GoogleMobileAds.Api): the banner size that the ads class asks for.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
