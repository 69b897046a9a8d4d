/*
 * Account popup that links or unlinks one of three sign-in providers. While it is enabled, it
 * polls SyncGameManager every 0.1 s to set each provider's label to login or logout and to update
 * the isLogin flags that the click handlers read. A click with no connection does nothing. On the
 * signed-in provider, a click leads to a two-step logout. When a different provider is signed in,
 * it asks to force that one out first; otherwise the provider's login is handed to Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;

public class DialogAccount : SingletonPopup<DialogAccount>
{
	public Button FacebookBtn;
	public Button GoogleBtn;
	public Button GameCenterBtn;

	public Button closeBtn;
	public Text FacebookBtnText;
	public Text GoogleBtnText;
	public Text GameCenterBtnText;

	public Button NewGameBtn;

    bool isLoginFacebook;
	bool isLoginGoogle;
	bool isLoginGamecenter;

    // Use this for initialization
    void Start()
	{
		FacebookBtn.onClick.AddListener(OnClickFacebook);
		GoogleBtn.onClick.AddListener(OnClickGoogle);
		GameCenterBtn.onClick.AddListener(OnClickGameCenter);
		NewGameBtn.onClick.AddListener(OnClickNewGame);
		closeBtn.onClick.AddListener(Hide);
	}

	void OnEnable()
	{
		// Polling starts at once on each enable and is cancelled in OnDisable, so the labels
		// follow logins that finish while the popup is open.
		InvokeRepeating("UpdateButtonState", 0, 0.1f);
	}

	void OnDisable()
	{
		CancelInvoke("UpdateButtonState");
	}

	public void UpdateButtonState()
	{
		AccountType type = Singleton<SyncGameManager>.Instance.GetLoggedInAccount();
		string logouttex = LocalizationManager.Instance.GetLocalizedValue("txt_logout");
		string logintex = LocalizationManager.Instance.GetLocalizedValue("txt_login");

		// Only the matching provider's flag and label are set in these branches; the other flags
		// keep their earlier values, and only the final branch clears all three.
		if (type == AccountType.Facebook)
		{
			isLoginFacebook = true;
            FacebookBtnText.text = logouttex;
		}
		else if (type == AccountType.Google)
		{
			isLoginGoogle = true;
            GoogleBtnText.text = logouttex;
		}
		else if (type == AccountType.GameCenter)
		{
			isLoginGamecenter = true;
            GameCenterBtnText.text = logouttex;
		}
		else
		{
			isLoginFacebook = false;
			isLoginGoogle = false;
			isLoginGamecenter = false;
            FacebookBtnText.text = logintex;
            GoogleBtnText.text = logintex;
            GameCenterBtnText.text = logintex;
        }
        // Every poll shows the Google row and hides the Game Center row, whatever the account
        // type.
        GoogleBtn.transform.parent.gameObject.SetActive(true);
		GameCenterBtn.transform.parent.gameObject.SetActive(false);

	}

	void OnClickFacebook()
	{
		if (!RoomManager.CheckConnection ()) return;
		if (isLoginFacebook)
		{
			WarrningLogOut();
		}
		else
		{
			AccountType type = Singleton<SyncGameManager>.Instance.GetLoggedInAccount();
			// A different provider is already signed in, so the user is asked to log it out rather
			// than start a second login.
			if (type != AccountType.Facebook && type != AccountType.None)
			{
				ForceLogOutCurrentAccout();
			}
			else
			{
				// The login call is passed to Hide as its callback instead of being called here.
				Hide(()=>SingletonGame<FBManager>.Instance.login());
			}

		}
	}

	private void ForceLogOutCurrentAccout()
	{
        string msg = LocalizationManager.Instance.GetLocalizedValue("txt_msg_logout_confirm");
		DialogConfirm.Instance.Show(msg, () => {
			Singleton<SyncGameManager>.Instance.ForceLogOutCurrentAccount();
			UpdateButtonState();
		});
	}

	/// <summary>
	/// Two dialogs in a row. Confirming the first shows a message with only OK, because its yes
	/// action is null. The OK button runs the stored no action, which resets the leaderboard name
	/// and avatar if that UI exists, forces the logout and refreshes the labels.
	/// </summary>
	private void WarrningLogOut()
	{
        string msg = LocalizationManager.Instance.GetLocalizedValue("txt_msg_warning_logout");
		DialogConfirm.Instance.Show(msg, () => {
            msg = LocalizationManager.Instance.GetLocalizedValue("txt_logout_success");
            DialogConfirm.Instance.Show(msg, null, ()=>{
                UIFriendLeaderboard ui = FindObjectOfType<UIFriendLeaderboard>();

                if (ui != null)
                {
                    ui.ResetNameAndAvatar();
                }

                Singleton<SyncGameManager>.Instance.ForceLogOutCurrentAccount();
                UpdateButtonState();
            });
		}); ;
	}

	void OnClickGoogle()
	{
		if (!RoomManager.CheckConnection ()) return;
		if (isLoginGoogle)
		{
			WarrningLogOut();
		}
		else
		{
			AccountType type = Singleton<SyncGameManager>.Instance.GetLoggedInAccount();
			if (type != AccountType.Google && type != AccountType.None)
			{
				ForceLogOutCurrentAccout();
			}
			else
			{
                Hide(() => Singleton<SyncGameManager>.Instance.google.LogIn());
			}
		}
	}

	void OnClickGameCenter()
	{
		if (!RoomManager.CheckConnection ()) return;
		if (isLoginGamecenter)
		{
			WarrningLogOut();
		}
		else
		{
			AccountType type = Singleton<SyncGameManager>.Instance.GetLoggedInAccount();
			if (type != AccountType.GameCenter && type != AccountType.None)
			{
				ForceLogOutCurrentAccout();
			}
			else
			{
                Hide(() => Singleton<SyncGameManager>.Instance.gameCenter.LogIn());
			}
		}
	}

	void OnClickNewGame()
	{
		DialogNewGame.Instance.Show();
	}

	public void Show()
	{
		Show(null, true, null);
	}

}
