/*
 * Leaderboard popup: Start activates one listUser row for each entry in GAMESTATE.usLB, in order,
 * and the close button plays a click sound and hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;

public class UiLeadeboardEndLess : SingletonPopup<UiLeadeboardEndLess>
{
	public Button btnClose;
	public List<GameObject> listUser = new List<GameObject>();

	public void Show()
    {
      Show(null, true, null);
    }

	void Start()
	{
		btnClose.onClick.AddListener(() => {
			Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
			Hide();
		});

		for (int i = 0; i < GAMESTATE.usLB.Count; i++)
        {
			listUser[i].SetActive(true);
        }
	}
}
