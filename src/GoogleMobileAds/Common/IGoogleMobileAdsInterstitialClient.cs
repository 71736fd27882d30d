/*
 * Full-screen ad client hooks: create one for a unit id, load a request, report whether it is
 * loaded, show it and destroy it.
 */
namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
		void CreateInterstitialAd(string adUnitId);
    	void LoadAd(GoogleMobileAds.Api.AdRequest request);
        bool IsLoaded();
        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
