// Stand-in for the Google Mobile Ads plug-in's AdRequest (GoogleMobileAds.Api): an empty request built by its Builder.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }
}
