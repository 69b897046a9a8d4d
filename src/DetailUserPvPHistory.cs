/*
 * Fills one row of PvP history: the win or lose look, the opponent's name, avatar, country flag,
 * combat power and best ship. It keeps the opponent id so that a tap on the avatar can request
 * that user's profile. A waiting popup shows while the request runs and hides on either callback;
 * on success it then opens the friend leaderboard popup.
 */
using ABIPlugins;
using BraroTo.Message.Impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetailUserPvPHistory : MonoBehaviour
{
	public Sprite sprWin;

	public Sprite sprLose;

	public Image bgResult;

	public Image avatar;

	public Text txtName;

	public GameObject obWin;

	public GameObject obLose;

	public Image bestSpaceShip;

	public Image country;

	public Text cp;

	public List<Sprite> listBestSpaceShip = new List<Sprite>();

	private string id;

	private void Start()
	{
		avatar.gameObject.GetComponent<Button>().onClick.AddListener(ClickAvatar);
	}

	public void Show(bool isWin, string id, string name, int cp, string country, int bestSpaceShip)
	{
		this.id = id;
		if (isWin)
		{
			bgResult.sprite = sprWin;
			obWin.SetActive(value: true);
			obLose.SetActive(value: false);
		}
		else
		{
			bgResult.sprite = sprLose;
			obWin.SetActive(value: false);
			obLose.SetActive(value: true);
		}
		// When cp is 0 or less, or country is empty, or bestSpaceShip is 0 or less, the matching
		// widget is not touched and keeps whatever it showed before.
		if (cp > 0)
		{
			this.cp.text = cp.ToString("N0");
		}
		if (!string.IsNullOrEmpty(country))
		{
			this.country.sprite = TSingleton<FlagManager>.Instance.GetCountryFlag(country);
		}
		if (bestSpaceShip > 0)
		{
			// bestSpaceShip is used as a direct index, so listBestSpaceShip needs an entry at
			// every id passed in; index 0 is never shown.
			this.bestSpaceShip.sprite = listBestSpaceShip[bestSpaceShip];
		}
		Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, id);
		txtName.text = name;
		base.gameObject.SetActive(value: true);
	}

	private void ClickAvatar()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		SingletonPopup<UIWating>.Instance.Show();
		// The name CallbackClickAvatar resolves to two overloads: the GetUserScoreResponse one
		// handles success and the bool one handles failure.
		DungRequestBehaviour.mProfileBehaviour.RequestData(id, CallbackClickAvatar, CallbackClickAvatar);
	}

	private void CallbackClickAvatar(GetUserScoreResponse result)
	{
		User user = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
		SingletonPopup<UIWating>.Instance.Hide(delegate
		{
			// The popup opens only after the waiting popup has finished hiding, and it reuses the
			// avatar sprite already loaded in this row.
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, avatar.sprite, isUser: false, result.rankGlobal, result.rankCountry);
		});
	}

	private void CallbackClickAvatar(bool result)
	{
		SingletonPopup<UIWating>.Instance.Hide(null);
	}
}
