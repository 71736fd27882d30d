/*
 * Where a banner ad sits on screen: the top or the bottom edge.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
