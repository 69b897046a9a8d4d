using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PopupBoxInbox : SingletonPopup<PopupBoxInbox>
{
	public Sprite active;
	public Sprite inActive;
	public Button btnUser;
	public Button btnSystem;
	public Button btnClose;
	public GameObject emptyMail;
    public GameObject notiNormal;
    public GameObject notiGlobal;
	public List<OverViewMessage> listMessage = new List<OverViewMessage>();

	public typeIb crTypeIb = typeIb.System;

	void Start () {
		btnSystem.onClick.AddListener (ClickSystem);
		btnUser.onClick.AddListener(ClickUser);
		btnClose.onClick.AddListener(()=>{
			Hide();
		});
	}
    public void Show(int normal,int global)
    {
        if(global>0)
        {
            notiGlobal.SetActive(true);
        }
        else
        {
            notiGlobal.SetActive(false);
        }
        Show(null);
        // Forcing System first keeps ClickUser's early return from firing, so the user tab always
        // reloads on open.
        crTypeIb = typeIb.System;
        ClickUser();
    }
	void ClickSystem()
	{
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (crTypeIb == typeIb.System) {
			return;
		}
		btnUser.image.sprite = inActive;
		btnSystem.image.sprite = active;
		crTypeIb = typeIb.System;
		LoadMessageSystem ();
        // The global badge is cleared on opening the system tab, before its fetch returns.
        notiGlobal.SetActive(false);
        // Rows are hidden after the request is sent; ShowMessage reactivates them through
        // OverViewMessage.Show when the reply arrives.
        for (int i = 0; i < listMessage.Count; i++) {
			listMessage [i].gameObject.SetActive (false);
		}
	}

	void ClickUser()
	{
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (crTypeIb == typeIb.User) {
			return;
		}
		btnUser.image.sprite = active;
		btnSystem.image.sprite = inActive;
		crTypeIb = typeIb.User;
		LoadMessageNormal ();
		for (int i = 0; i < listMessage.Count; i++) {
			listMessage [i].gameObject.SetActive (false);
		}
	}

	void ShowMessage(List<Inbox> result)
	{
		int total = result.Count;
		if (total > 0) {
			emptyMail.SetActive(false);
		} else {
			emptyMail.SetActive(true);
		}
		// Shows at most listMessage.Count rows; extra records are ignored, and rows past total
		// stay hidden from the tab switch.
		for (int i = 0; i < listMessage.Count; i++) {
            if (i < total)
            {
                listMessage[i].Show(result[i]);
            }
		}
		ABIPlugins.SingletonPopup<UIWating>.Instance.Hide();
	}

	void LoadMessageNormal()
	{
		ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
		DungRequestBehaviour.mFetchReceivedInbox.Request (CallBackIb,CallBackIb);
	}

	void LoadMessageSystem()
	{
		ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
		DungRequestBehaviour.mFetchGlobalInbox.Request (CallBackIb,CallBackIb);
	}

	/// <summary>
	/// Error path: the empty placeholder shows and the waiting popup hides with the error text.
	/// </summary>
	void CallBackIb(string result)
	{
		emptyMail.SetActive(true);
		ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(result);
	}

	void CallBackIb(List<Inbox> result)
	{
		ShowMessage(result);
	}
}
