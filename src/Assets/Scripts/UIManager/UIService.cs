/*
 * Service menu popup. Start wires each button to its handler and hides the home avatar; on iPad it
 * also enlarges the grid cells. OnDestroy sets ItemManager.isHome and shows the avatar again
 * unless the VIP view is up. Most handlers play a click sound, send a SubMenuAction number to
 * analytics and open another popup or an external link. Facebook actions fall back to the login
 * popup when the user is not logged in. Twitter and the fan page try the native app before the web
 * page.
 */
using UnityEngine;
using System.Collections;
using ABIPlugins;
using System;
using UnityEngine.UI;
using Facebook.Unity;

public class UIService : SingletonPopup<UIService>
{
	public GridLayoutGroup gridButton;
	public Button btnDailyGift;
	public Button btnInvite;
	public Button btnFanpage;
	public Button btnRate;
	public Button btnGift;
	public Button btnMore;
	public Button btnShareGame;
	public Button btnAbout;
	public Button btnYoutube;
	public Button btnSetting;
	public Button btnTwitter;
	public Button btnFeedBack;

	private string shareSubject = "Hey my friend!";
	private string shareContent = "You will like this game: #Galaxy Attack Alien Shooter";
	private string gameLink = "https://studio.example/game";
	string imageName = "icon_512_v2.png";

	private bool mIsAppLeft;

	void Start ()
	{
		btnDailyGift.onClick.AddListener (ClickDailyGift);
		btnInvite.onClick.AddListener (ClickInviteFacebook);
		btnFanpage.onClick.AddListener (ClickFanpage);
		btnRate.onClick.AddListener (ClickRate);
		btnGift.onClick.AddListener (ClickGiftCode);
		btnMore.onClick.AddListener (ClickMore);
		btnShareGame.onClick.AddListener (ClickShareGame);
		btnAbout.onClick.AddListener (ClickAbout);
		btnYoutube.onClick.AddListener (ClickYoutube);
		btnSetting.onClick.AddListener (ClickSetting);
		btnTwitter.onClick.AddListener (ClickTwitter);
		btnFeedBack.onClick.AddListener (ClickFeedback);

		Singleton<HomeController>.Instance.CheckShowAvatar (false);

		if (ItemManager.isIpad)
		{
			// Only iPad gets this fixed cell size. Other devices keep the grid's inspector value.
			gridButton.cellSize = new Vector2(400, 180);
		}
	}

	void OnDestroy ()
	{
		// isHome is set true just before the test, so the condition reduces to !isVipShow.
		ItemManager.isHome = true;
		if (ItemManager.isHome && !ItemManager.isVipShow)
		{
			Singleton<HomeController>.Instance.CheckShowAvatar (true);
		}
	}

	public void Show ()
	{
		Show (null, true, null);
	}

	private void ClickYoutube ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
	}

	private void ClickSetting()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		SingletonPopup<UISetting>.Instance.Show();
	}

	void ClickDailyGift ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		ItemManager.isHome = true;
		SingletonPopup<UIDailyGiftNew>.Instance.Show(HomeController.dayReturn, true);
		// Each menu entry sends its own number: daily gift 1, invite 2, fan page 3, rate 4, gift
		// code 5, more 6, share 7.
		Singleton<AnalysticManager>.Instance.SubMenuAction (1);
	}

	public void ClickInviteFacebook ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (FB.IsLoggedIn) {
			SingletonPopup<UiInviteFr>.Instance.Show ();
		} else {
			SingletonPopup<PopupLoginFB>.Instance.Show ();
		}
		Singleton<AnalysticManager>.Instance.SubMenuAction (2);
	}

	/// <summary>
	/// Asks the Android PackageManager for the installed packages through JNI and compares each
	/// packageName exactly with the argument. Returns true on the first match and false when none
	/// matches or the list is empty.
	/// </summary>
	private bool checkPackageAppIsPresent(string package)
	{
		AndroidJavaClass appClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = appClass.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		// Flags 0 requests package info with no optional fields.
		AndroidJavaObject installedPackages =  pm.Call<AndroidJavaObject>("getInstalledPackages", 0);

		int size = installedPackages.Call<int>("size");
		for(int i=0; i<size; i++)
		{
			AndroidJavaObject jo = installedPackages.Call<AndroidJavaObject>("get", i);
			string packageNew = jo.Get<string>("packageName");
			if(packageNew.CompareTo(package) == 0) 
			{
				return true;
			}
		}
		return false;
	}

	public void ClickFanpage()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (checkPackageAppIsPresent("com.facebook.katana")) {
			Application.OpenURL("fb://group/000000000000000");
		} else {
			Application.OpenURL("https://www.facebook.com/groups/000000000000000");
		}
		Singleton<AnalysticManager>.Instance.SubMenuAction (3);
	}

	public void ClickRate()
	{
		Singleton<AnalysticManager>.Instance.SubMenuAction (4);
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Application.OpenURL("market://details?id=com.alien.shooter.galaxy.attack");
	}

	public void ClickGiftCode()
	{
		Singleton<HomeController>.Instance.CheckShowAvatar(true);
		Singleton<AnalysticManager>.Instance.SubMenuAction (5);
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// The gift code popup opens only in Hide's completion callback, after this popup has
		// finished hiding.
		Hide(()=>{
			SingletonPopup<UIFirstOpenGiftCode>.Instance.Show();
		});

	}

	public void ClickMore()
	{
		ItemManager.isHome = true;
		Singleton<AnalysticManager>.Instance.SubMenuAction (6);
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		SingletonPopup<MoreAdsControllerPopup>.Instance.Show();
	}

	public void ClickShareGame()
	{
		ItemManager.isHome = true;
		// When logged in it shares and credits the daily social quest. Otherwise it closes this
		// popup, then restores the avatar and shows the login popup, without playing a sound or
		// sending analytics.
		if (FB.IsLoggedIn) {
			Singleton<AnalysticManager>.Instance.SubMenuAction (7); 
			Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
			StartCoroutine (ShareScreenshot ());
			DailyQuestManager.UpdateData (1, TypeDailyQuest.SOCIAL, 40);
		} else {
			Hide(()=>{
				Singleton<HomeController>.Instance.CheckShowAvatar (true);
				SingletonPopup<PopupLoginFB>.Instance.Show ();
			});
		}
	}

	public void ClickTwitter ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		StartCoroutine (OpenTwitter ());
	}

	/// <summary>
	/// Tries the Twitter app link and waits one second. If the app was paused in that time, the
	/// native app is assumed to have opened. Otherwise the web profile opens.
	/// </summary>
	private IEnumerator OpenTwitter ()
	{
		mIsAppLeft = false;
		Application.OpenURL ("twitter:///user?screen_name=ExampleGameStudio");
		yield return new WaitForSeconds (1f);
		if (mIsAppLeft) {
			mIsAppLeft = false;
		} else {
			Application.OpenURL ("http://www.twitter.com/ExampleGameStudio");
		}
	}

	private void OnApplicationPause (bool inIsPause)
	{
		// Set on both pause and resume, so any pause callback during the wait counts as having
		// left the app.
		mIsAppLeft = true;
	}

	public void ClickFeedback()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		string manufacturerName = string.Empty;
		// For example, version 1.2 gives "(1.2)". The platform label is always "(Android)".
		string strVersion = "(" + Application.version + ")";
		manufacturerName = "(Android)";
		string recipient = "feedback@studio.example";
		string subject = MyEscapeURL("Feedback for Alien Shooter " + manufacturerName + " version " + strVersion);
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + recipient + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL(string URL) {
		// EscapeURL encodes spaces as "+", but mailto URIs use percent-encoding, so "Feedback for"
		// must become "Feedback%20for".
		return WWW.EscapeURL(URL).Replace("+","%20");
	}

	public void ClickAbout()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		SingletonPopup<AboutUs>.Instance.Show();
	}

	IEnumerator ShareScreenshot ()
	{
		// Waits for the end of the frame before sharing. The result callback only logs the error
		// and raw result.
		yield return new WaitForEndOfFrame ();
		string strLink = string.Empty; 
		strLink = "https://play.google.com/store/apps/details?id=com.alien.shooter.galaxy.attack&hl=en";
		FB.ShareLink (new Uri ("http://blog.studio.example/2018/07/galaxy-attack-alien-shooter.html"),
			string.Empty,
			string.Empty,
			new Uri ("http://images.example/data/out/86/5918348-image.jpg"), 
			(IShareResult result) => {
				Debug.Log ("Error " + result.Error);
				Debug.Log (result.RawResult);
			});
	}

	/// <summary>
	/// When the sprite's width differs from its texture's width, the sprite is treated as an atlas
	/// region. That region's pixels are copied into a new texture of the sprite's size, e.g. a
	/// 64x64 sprite in a 512-wide atlas gives a new 64x64 texture. Otherwise the sprite's own
	/// texture is returned, not a copy. GetPixels needs a readable texture.
	/// </summary>
	public static Texture2D textureFromSprite(Sprite sprite)
	{
		if (sprite.rect.width != sprite.texture.width)
		{
			Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
			Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
				(int)sprite.textureRect.y,
				(int)sprite.textureRect.width,
				(int)sprite.textureRect.height);
			newText.SetPixels(newColors);
			// Apply uploads the pixels set by SetPixels to the GPU texture.
			newText.Apply();
			return newText;
		}
		else
			return sprite.texture;
	}
}
