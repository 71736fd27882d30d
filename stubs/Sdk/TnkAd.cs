/*
 * Stand-in for the Tnk ad SDK. No ad network is reachable here, so no ad is ever loaded or shown:
 * preparing an interstitial answers the named handler at once with onFailure, and no interstitial
 * is ever visible. EventHandler, the SDK's listener base, lives in the global namespace, so the
 * handlers' "EventHandler" is this type and not System.EventHandler.
 */
using System.Linq;
using UnityEngine;

public class EventHandler : MonoBehaviour
{
    public virtual void onReturnQueryPoint(int point) { }
    public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
    public virtual void onReturnQueryPublishState(int state) { }
    public virtual void onClose(int type) { }
    public virtual void onFailure(int errCode) { }
    public virtual void onLoad() { }
    public virtual void onShow() { }
}

namespace TnkAd
{
    public class Plugin
    {
        /// <summary>The error the SDK reports when it has no ad to give.</summary>
        public const int NoAdError = -1;

        static Plugin s_instance;
        public static Plugin Instance { get { return s_instance ?? (s_instance = new Plugin()); } }

        /// <summary>The handler is the active object of that name, or the listener of that type.</summary>
        public void prepareInterstitialAd(string logicName, string handlerName)
        {
            Debug.Log("TnkAd: no interstitial for " + logicName);
            EventHandler handler = Object.FindObjectsOfType<EventHandler>()
                .FirstOrDefault(h => h.gameObject.name == handlerName || h.GetType().Name == handlerName);
            if (handler != null) handler.onFailure(NoAdError);
        }

        public void showInterstitialAd() { }
        public bool isInterstitialAdVisible() { return false; }
        public void onBackPressed() { }
    }
}
