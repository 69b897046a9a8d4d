/*
 * Drives the home mail button. It polls unread counts every 30 seconds, shows a badge with their
 * sum, and opens the inbox popup with the last polled counts once a user id is known.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailHome : MonoBehaviour
{
	public Button btnOpenMail;
    public Text countMailUnRead;
    public GameObject ojNoti;
    int countUser;
    int countGlobal;
	void Start () {
		btnOpenMail.onClick.AddListener (OpenMail);
		// The method is named by string, so renaming CheckNoti stops polling without a compile
		// error; the first poll runs at once.
		InvokeRepeating ("CheckNoti", 0f, 30f);
	}
	
	void CheckNoti()
	{
		// Uses the shared static request object, whose stored callback is replaced on each poll.
		DungRequestBehaviour.mCountUnreadInbox.Request (CallBackCountUnRead);
	}

	void OpenMail()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("msg_check_internet"),null,null);
		}
		else if (! string.IsNullOrEmpty ( GAMESTATE.user_id)) {
            ABIPlugins.SingletonPopup<PopupBoxInbox>.Instance.Show(countUser, countGlobal);
        } else if (! string.IsNullOrEmpty (PlayerPrefs.GetString ("currentID"))) {
			GAMESTATE.user_id = PlayerPrefs.GetString ("currentID");
			GAMESTATE.name = PlayerPrefs.GetString ("NameUser", string.Empty);
			ABIPlugins.SingletonPopup<PopupBoxInbox>.Instance.Show(countUser, countGlobal);
        } else {
			ABIPlugins.SingletonPopup<UIInputName>.Instance.Show (null);
		}
	}

    void CallBackCountUnRead(int normal, int global)
    {
        countUser = normal;
        countGlobal = global;
        int total = normal + global;
        if (total > 0)
        {
            // Sums above 99 show "99+", e.g. 80 + 30, while 3 + 4 shows "7".
            if (total > 99)
            {
                countMailUnRead.text = "99+";
            }
            else
            {
                countMailUnRead.text = total.ToString("N0");
            }
            ojNoti.SetActive(true);
        }
        else
        {
            ojNoti.SetActive(false);
        }
	}
}
