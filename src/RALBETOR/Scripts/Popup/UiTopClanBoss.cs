/*
 * Shows the top clan boss leaderboard. Each record fills and activates the row at the same index,
 * and the popup opens afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BraroTo.Data;

public class UiTopClanBoss : ABIPlugins.SingletonPopup<UiTopClanBoss>{
	public Button btnClose;
	public List<TopClanBoss> listUser = new List<TopClanBoss>();
	void Start(){
		btnClose.onClick.AddListener(Close);
	}

	public void Show(List<TopClanBossRecord> list){
		var count = list.Count;
		// If there are more records than rows, the indexer throws. The empty catch stops filling
		// at that point, and the popup still opens with the rows filled so far.
		try
		{
			for (int i = 0; i < count; i++)
			{
				listUser[i].gameObject.SetActive(true);
				listUser[i].Show(list[i], i);
			}
		}
		catch { }
		this.Show();
	}

	public void Close(){
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide();
	}
}
