/*
 * Language picker popup. On Start it turns on the marker for the current language and fills each
 * label from the localization manager's name table. Clicking a language moves the marker, applies
 * the language through UISetting and asks HomeController to recheck its start pack or sale.
 */
using UnityEngine;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine.UI;

public class UIChooseLanguage : SingletonPopup<UIChooseLanguage>
{
	public Button btnClose;

	public List<GameObject> listImgSelect;

	public List<Text> listName;

	private int maxLanguage = 14;

    void Start ()
	{
		btnClose.onClick.AddListener (() => {
			ClickClose ();
		});
	
		// The current language value is used directly as a list index, so listImgSelect needs an
		// entry for every value GetLanguage can return.
		listImgSelect [TSingleton<Localization.LocalizationManager>.Instance.GetLanguage ()]
			.SetActive (true);

        for (int i = 0; i < listName.Count; i++)
        {
            listName[i].text = TSingleton<Localization.LocalizationManager>.Instance.languageName[i];
        }
    }

	public void Show ()
	{
		Show (null, true, null);
	}

	private void ClickClose ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		Hide ();
	}

	public void ClickLanguage (int indexLanguage)
	{
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DisableSelect();
		// indexLanguage is 1-based: a value of 3 turns on marker 2 and applies LanguageSetting
		// value 2.
		listImgSelect [indexLanguage - 1].SetActive (true);
        SingletonPopup<UISetting>.Instance.ChangeLanguage ((Localization.LanguageSetting)(indexLanguage - 1));
		Singleton<HomeController>.Instance.CheckStartpackOrSale ();
    }

	private void DisableSelect ()
	{
		// Checks up to maxLanguage entries and turns off only the first active marker it finds, on
		// the expectation that just one is on.
		for (int i = 0; i < maxLanguage; i++) {
			if (listImgSelect [i].activeInHierarchy) {
				listImgSelect [i].SetActive (false);
                break;
			}
        }
	}
}
