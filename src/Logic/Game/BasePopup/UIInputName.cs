/*
 * Asks a new player for a name, or offers a login through FBManager instead. ClickOk validates the
 * name, creates a random user id, saves id and name to GAMESTATE and PlayerPrefs, hides, then runs
 * the callback given to Show. Shop clicks stay disabled while the popup exists.
 */
using System;
using System.Linq;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class UIInputName : SingletonPopup<UIInputName>
{
	private static System.Random random = new System.Random();
	System.Action OkAction;
	public Button btnOk;
	public Button btnFacebook;
	public InputField inputName;
	public Text txtError;
	void Start()
	{
		btnOk.onClick.AddListener(ClickOk);
		btnFacebook.onClick.AddListener(ShowFacebook);
		// Set back to true in OnDestroy, so the shop stays locked until this popup is destroyed.
		ItemManager.allowClickShop = false;
	}

	void OnDestroy()
	{
		ItemManager.allowClickShop = true;
	}

	void ShowFacebook()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY, false);
		// The popup hides once the login callback fires, whatever its result.
		SingletonGame<FBManager>.Instance.OnLoginClick(delegate (bool callback)
		{
			Hide();
		});
	}

	void ClickOk()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY, false);
		if (CheckInputName(inputName.text))
		{
			GAMESTATE.user_id = RandomString(10);
			GAMESTATE.name = inputName.text;
			PlayerPrefs.SetString("currentID", GAMESTATE.user_id);
			PlayerPrefs.SetString("NameUser", inputName.text);
			PlayerPrefs.SetString("InputName", inputName.text);
			Hide();
			if (OkAction != null)
				OkAction();
		}
	}
	/// <summary>
	/// Picks each character independently from a 50-character alphabet; ClickOk asks for 10.
	/// </summary>
	private static string RandomString(int length)
	{
		return new string(Enumerable.Repeat("0123456789ABCDEFGHIJKLMNOPQRSTabcdefghijklmnopqrst", length)
		  .Select(s => s[random.Next(s.Length)]).ToArray());
	}

	bool CheckInputName(string strName)
	{
		if (string.IsNullOrEmpty(strName))
		{
			txtError.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_your_name_must_enter_first);
			return false;
		}
		else if (inputName.text.Length < 4)
		{
			txtError.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_name_have_at_least_4);
			return false;
		}

		txtError.text = string.Empty;
		return true;
	}
	public void Show(System.Action OkAction = null)
	{
		// Each call replaces the stored callback; null means nothing runs after OK.
		this.OkAction = OkAction;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_START, false);
		Show(null, true, null);
	}
}
