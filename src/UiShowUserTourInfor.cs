/*
 * Shows one player row of a clan tournament and keeps the record for the two avatar buttons. The
 * user avatar requests that player's profile by userId and opens the friend leaderboard. The clan
 * avatar requests the full clan info by clanId and opens the clan info popup. Each request shows a
 * waiting popup first and hides it on success or failure; on success the next popup opens only
 * once hiding is complete.
 */
using ABIPlugins;
using BraroTo.Message.Impl;
using Clan;
using UnityEngine;
using UnityEngine.UI;

public class UiShowUserTourInfor : MonoBehaviour
{
	public Image imgAvatar;

	public Image imgClanAvatar;

	public Text txtName;

	public Text txtClanName;

	public Text txtRank;

	public Text txtWinCount;

	public Text txtWinStreak;

	private ClanTourRecordUser data;

	private void Start()
	{
		// Both images need a Button component on the same object, or GetComponent returns null
		// here.
		imgAvatar.transform.GetComponent<Button>().onClick.AddListener(ClickUserAvatar);
		imgClanAvatar.transform.GetComponent<Button>().onClick.AddListener(ClickClanAvatar);
	}

	public void Show(ClanTourRecordUser data, int rank)
	{
		this.data = data;
		Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(imgAvatar, data.userId);
		imgClanAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(data.clanAvatar, data.clanAvatarVip);
		txtClanName.text = data.clanName;
		txtName.text = data.name;
		txtWinCount.text = data.winCount.ToString("N0");
		txtWinStreak.text = data.maxWinStreak.ToString("N0");
		// txtRank is optional; a row without a rank field skips it.
		if (txtRank != null)
		{
			txtRank.text = rank.ToString();
		}
		base.gameObject.SetActive(true);
	}

	private void ClickClanAvatar()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		SingletonPopup<UIWating>.Instance.Show();
		DungRequestBehaviour.mReadFullClanInfor.Request(string.Empty, data.clanId, CallbackShowData, CallBackError);
	}

	private void CallBackError(bool result)
	{
		SingletonPopup<UIWating>.Instance.Hide(null);
	}

	private void CallbackShowData(ReadFullClanInfoResponse data)
	{
		SingletonPopup<UIWating>.Instance.Hide(delegate
		{
			SingletonPopup<UIClanInfor>.Instance.ShowInfor(data);
		});
	}

	private void ClickUserAvatar()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		SingletonPopup<UIWating>.Instance.Show();
		// The name CallbackClickAvatar resolves to two overloads: the GetUserScoreResponse one for
		// success and the bool one for failure.
		DungRequestBehaviour.mProfileBehaviour.RequestData(data.userId, CallbackClickAvatar, CallbackClickAvatar);
	}

	private void CallbackClickAvatar(GetUserScoreResponse result)
	{
		User user = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
		SingletonPopup<UIWating>.Instance.Hide(delegate
		{
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, imgAvatar.sprite, isUser: false, result.rankGlobal, result.rankCountry);
		});
	}

	private void CallbackClickAvatar(bool result)
	{
		SingletonPopup<UIWating>.Instance.Hide(null);
	}
}
