/*
 * Invite popup that shows one row per friend in GAMESTATE.friend, up to 50, and opens the friend
 * invite flow through FBManager; both buttons play a click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;

public class UiInviteFr : SingletonPopup<UiInviteFr>
{
	public Button btnClose;
	public Button btnInvite;

    public List<GameObject> listtop = new List<GameObject>();
	void Start()
	{
		btnClose.onClick.AddListener(() => { ClickClose(); });
		btnInvite.onClick.AddListener(() => { InvitedFr(); });
	    ShowListtop();
	}
	
	void ShowListtop ()
	{
	  // Capped so no more than 50 rows turn on: 73 friends activate rows 0 to 49.
	  int n = GAMESTATE.friend.Count;
	  if (n > 50)
	  {
	    n = 50;
	  }

	  for (int i = 0; i < n; i++)
	  {
	    listtop[i].SetActive(true);
	  }
	}

	public void Show()
	{
		Show(null, true, null);
	}

	void InvitedFr()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        SingletonGame<FBManager>.Instance.Invitefriend();
	}

	void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide();
	}
}
