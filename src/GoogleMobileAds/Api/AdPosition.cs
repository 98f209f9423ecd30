/*
 * Two screen placements, top or bottom, taken by the banner client's CreateBannerView.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
