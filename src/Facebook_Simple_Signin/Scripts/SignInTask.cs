/*
 * Base for account sign-in. It keeps the login flag and account id in PlayerPrefs under keys
 * prefixed by the account type name, e.g. "Facebooklogin" and "Facebookid". Subclasses call
 * OnLoggedInSuccess or OnLoginFaild when their provider answers. Success saves the name and id and
 * notifies SyncGameManager; logout clears the flag and linked sync ids and restores a local name.
 */
using UnityEngine;

public abstract class SignInTask
{
	public AccountType accountType;

	protected SignInTask()
	{
	}

	public virtual void LogIn()
	{
	}

	public virtual void OnLoginFaild()
	{
		string localizedValue = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_login_faild");
		ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(localizedValue, null, delegate
		{
		}, string.Empty);
	}

	public virtual void OnLoggedInSuccess(string id, string name)
	{
		// The name and id are saved before IsLoggedIn is checked, so SyncGameManager always gets
		// the new id.
		GAMESTATE.name = name;
		PlayerPrefs.SetString("NameUser", name);
		SaveId(id);
		// On a first login, the flag and the sync notification wait until the success dialog's
		// callback runs; when already logged in, they happen at once.
		if (!IsLoggedIn())
		{
			string localizedValue = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_login_success");
			ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(localizedValue, null, delegate
			{
				SetLogInState(loggedIn: true);
				Singleton<SyncGameManager>.Instance.OnLoginEvent(accountType, id);
			}, string.Empty);
		}
		else
		{
			SetLogInState(loggedIn: true);
			Singleton<SyncGameManager>.Instance.OnLoginEvent(accountType, id);
		}
		// Reported on every success, before the dialog is answered.
		Singleton<AnalysticManager>.Instance.LoginAccountType(accountType.ToString());
	}

	public virtual void Logout(bool forceResync = true)
	{
		SetLogInState(loggedIn: false);
		SyncUtils.DeletePreventID();
		SyncUtils.DeleteLinkValidateId();
		ResetName();
		// Passing false skips the sync version check.
		if (forceResync)
		{
			Singleton<SyncGameManager>.Instance.CheckSyncVersion();
		}
	}

	private void ResetName()
	{
		string inputName = PlayerPrefs.GetString("InputName", string.Empty);
		// Prefers the name the player typed, falling back to "NoName".
		if (!string.IsNullOrEmpty(inputName))
		{
			PlayerPrefs.SetString("NameUser", inputName);
		}
		else
		{
			PlayerPrefs.SetString("NameUser", "NoName");
		}
	}

	public virtual bool IsLoggedIn()
	{
		return PlayerPrefs.GetInt(accountType.ToString() + "login", 0) == 1;
	}

	public void SetLogInState(bool loggedIn)
	{
		PlayerPrefs.SetInt(accountType.ToString() + "login", loggedIn ? 1 : 0);
	}

	public void SaveId(string id)
	{
		PlayerPrefs.SetString(accountType.ToString() + "id", id);
	}

	public string GetId()
	{
		string result = PlayerPrefs.GetString(accountType.ToString() + "id", string.Empty);
		return result;
	}
}
