/*
 * Banner client hooks: create a banner with a unit id, size and position, then load, show, hide or
 * destroy it.
 */
namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position);
     	void LoadAd(GoogleMobileAds.Api.AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
