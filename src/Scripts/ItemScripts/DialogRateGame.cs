using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogRateGame : ABIPlugins.SingletonPopup<DialogRateGame>
{
	System.Action RateAction;

	public Image[] imgStar;
	int starRate;

	public void Show (System.Action OnRateAction = null)
	{
		RateAction = OnRateAction;
		ItemManager.isShowRate = true;
		Show (null, true, null);
	}

	void OnDestroy ()
	{
		ItemManager.isShowRate = false;
	}

	public void ClickStar (int star)
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		for (int i = 0; i < star; i++) {
			imgStar [i].color = Color.white;
		}
		starRate = star;
		StartCoroutine (WaitShowPopup ());
	}

	IEnumerator WaitShowPopup ()
	{
		yield return new WaitForSeconds (0.5f);
		Hide (() => {
			ItemManager.isShowRate = false;
			PlayerPrefs.SetInt ("RateGame", 1);
			if (RateAction != null) {
				RateAction ();
			}
			if (starRate == 5) {
				#if UNITY_ANDROID
				Application.OpenURL ("market://details?id=com.alien.shooter.galaxy.attack");
				#else
				Application.OpenURL ("itms-apps://itunes.apple.com/app/id1443280884");	
				#endif
			}
		});
	}
}
