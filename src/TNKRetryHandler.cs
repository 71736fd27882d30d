/*
 * TnkAd listener used on retry. When the interstitial loads, it hides the loading indicator and
 * shows the ad if isOkToShow is set. On close, on failure, or when showing is not allowed, it
 * hides the indicator and changes to the Game scene with the Main lobby type, so play moves on
 * whatever the ad's outcome.
 */
using System;
using UnityEngine;
using TnkAd;

public class TNKRetryHandler : EventHandler
{
	/// <summary>
	/// When cleared, onLoad skips the ad and goes straight to the Game scene.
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
		MsgManager.Instance.ShowLoadingIndicator(false);
		SceneManager.Instance.ChangeScene(SceneManager.SceneType.Game, SceneManager.LobbyType.Main);
	}
	
	public override void onFailure(int errCode)
	{ 
		Debug.Log ("##### TnkAd.Listener onFailure " + errCode);
		MsgManager.Instance.ShowLoadingIndicator(false);
		SceneManager.Instance.ChangeScene(SceneManager.SceneType.Game, SceneManager.LobbyType.Main);
	}
	
	public override void onLoad ()
	{
		Debug.Log ("##### TnkAd.Listener onLoad ");
		// The indicator is hidden before branching because both the show path and the skip path
		// leave the loading state.
		MsgManager.Instance.ShowLoadingIndicator(false);
		if (isOkToShow)
			TnkAd.Plugin.Instance.showInterstitialAd();
		else
			SceneManager.Instance.ChangeScene(SceneManager.SceneType.Game, SceneManager.LobbyType.Main);
	}
	
	public override void onShow ()
	{
		Debug.Log ("##### TnkAd.Listener onShow ");
	}
}
