/*
 * Stand-in for the Google Mobile Ads SDK's request and size types that the ad client interfaces
 * in src/GoogleMobileAds take. No ad is ever requested here, so they carry no data.
 */
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }
}
