/*
 * Shows one mail row in the inbox list. Show draws the sender, the time, a shortened title and the
 * read state, and hides delete for global mail. Clicking opens the mail, first marking it read on
 * the server if needed. Delete removes the mail server-side, then hides the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverViewMessage : MonoBehaviour {

	public Text from;
	public Text title;
	public Text time;
	public Button btnDetail;
	public Button btnDel;
	public Image status;
	public Image tabBar;
	public Sprite readed;
	public Sprite unReaded;
	public Sprite clReaded;
	public Sprite clunReaded;
	Inbox data;
	void Start () {
		btnDetail.onClick.AddListener (ShowDetail);
		btnDel.onClick.AddListener (Delete);
	}
	public void Show(Inbox data)
	{
		this.data = data;
		if (data.global == true) {
			btnDel.gameObject.SetActive(false);
		} else {
			btnDel.gameObject.SetActive(true);
		}
		from.text = data.name;
		var timeTmp = ItemManager.ConvertTimestampToUTCtime(data.time);
		time.text  = timeTmp.ToString("yyyy/MM/dd HH:mm:ss");
		// Titles over 25 characters keep 22 and add "...", so the result is 25 long; a
		// 30-character title loses its last 8.
		if (data.title.Length <=25) {
			title.text = data.title;
		} else {
			title.text = data.title.Substring(0,22)+"...";
		}
		if (data.read == true) {
			tabBar.sprite=clReaded;
			tabBar.SetAlpha(0.43f);
			status.sprite = readed;
		} else {
			tabBar.sprite=clunReaded;
			tabBar.SetAlpha(1);
			status.sprite = unReaded;
		}
		gameObject.SetActive (true);
	}
	
	void ShowDetail()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		if (data.read == true) {
			ABIPlugins.SingletonPopup<PopupOpenMail>.Instance.Show(data);
		} else {
			ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
			// Both callbacks share one name; overload resolution picks the bool one for success
			// and the string one for errors.
			DungRequestBehaviour.mReadInbox.Request(data.ibId,CallbackReadIb,CallbackReadIb);
		}

	}

	void Delete()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
		DungRequestBehaviour.mDeleteInbox.Request(data.ibId,CallbackDel,CallbackReadIb);
	}

	void CallbackReadIb(string result)
	{
		ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(result);
	}

	void CallbackReadIb(bool result)
	{
		if (result == true) {
			tabBar.sprite=clReaded;
			tabBar.SetAlpha(0.43f);
			status.sprite = readed;
			// The popup opens and read flips inside the hide callback, after the row already shows
			// as read.
			ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(()=>{
				ABIPlugins.SingletonPopup<PopupOpenMail>.Instance.Show(data);
				data.read =true;
			});
		}
	}

	void CallbackDel(bool result)
	{
		if (result == true) {
			ABIPlugins.SingletonPopup<UIWating>.Instance.Hide();
			gameObject.SetActive(false);
		}
	}
}
