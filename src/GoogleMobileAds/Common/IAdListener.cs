/*
 * Ad lifecycle callbacks: loaded, failed with a message, opened, closing, closed, and the user
 * leaving the app.
 */
namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        void FireAdLoaded();                   
        void FireAdFailedToLoad(string message);
        void FireAdOpened();                    
        void FireAdClosing();                  
        void FireAdClosed();                        
        void FireAdLeftApplication();
    }
}
