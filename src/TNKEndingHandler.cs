/*
 * TnkAd listener used when leaving the game. It logs every callback and shows the interstitial
 * once it loads if isOkToShow is set. It quits the application when the ad closes, fails, or loads
 * while showing is not allowed.
 */
using System;
using UnityEngine;
using TnkAd;

public class TNKEndingHandler : EventHandler
{
	/// <summary>
	/// When cleared, onLoad quits at once instead of showing the loaded ad.
	/// </summary>
	public bool isOkToShow = true;
	
	public override void onReturnQueryPoint(int point)
	{
		Debug.Log ("##### onReturnQueryPoint " + point);
	}
	
	public override void onReturnPurchaseItem(long curPoint, long seqId)
	{
		Debug.Log ("##### onReturnPurchaseItem point = " + curPoint);
		Debug.Log ("##### onReturnPurchaseItem seqId = " + seqId);
	}
	
	/*
	 * 배급툴 테스트용 리스너
	 */ 
	public override void onReturnQueryPublishState(int state)
	{
		Debug.Log ("##### onReturnQueryPublishState " + state);
	}
	
	public override void onClose(int type)
	{ 
		Debug.Log ("##### TnkAd.Listener onClose " + type);
		// Quitting here means the app ends right after the ad is dismissed.
		Application.Quit();
	}
	
	public override void onFailure(int errCode)
	{ 
		Debug.Log ("##### TnkAd.Listener onFailure " + errCode);
		Application.Quit();
	}
	
	public override void onLoad ()
	{
		Debug.Log ("##### TnkAd.Listener onLoad ");
		if (isOkToShow)
			TnkAd.Plugin.Instance.showInterstitialAd();
		else
			Application.Quit();
	}
	
	public override void onShow ()
	{
		Debug.Log ("##### TnkAd.Listener onShow ");
	}
}
