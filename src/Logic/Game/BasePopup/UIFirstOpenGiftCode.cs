/*
 * First-open popup with buttons for gift code entry and a fan page link, each playing a click
 * sound first; the gift code button opens the gift code dialog only once this popup has finished
 * hiding.
 */
using System;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class UIFirstOpenGiftCode : SingletonPopup<UIFirstOpenGiftCode>
{
	public void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide(new System.Action(() => {

		}));
	}


	public void Show()
	{
		Show(null, true, null);
	}

	public void GiftCode()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide(new System.Action(() =>{
		    SingletonPopup<UIDialogGiftCode>.Instance.Show();
		}));
	}

	public void ClickFanpage()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		// The app link is used only when that package is installed, else the web link opens; an
		// analytics sub-menu action with id 3 is logged either way.
		if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/0000000000000000");
        }
        else
        {
		    Application.OpenURL("https://fanpage.example/");
        }
		Singleton<AnalysticManager>.Instance.SubMenuAction(3);
	}
	
	  /// <summary>
	  /// Uses Unity's Java bridge, so Android only: lists installed packages through the current
	  /// activity's package manager and returns true on the first exact name match, false if none
	  /// matches.
	  /// </summary>
	  private bool checkPackageAppIsPresent(string package)
	  {
	    AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
	    AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
	    AndroidJavaObject packs = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
	    int size = packs.Call<int>("size");
	    for (int i = 0; i < size; i++)
	    {
	      AndroidJavaObject apknnn = packs.Call<AndroidJavaObject>("get", i);
	      string pname = apknnn.Get<string>("packageName");
	      if (pname.CompareTo(package) == 0)
	      {
	        return true;
	      }
	    }
	    return false;
	  }
}
