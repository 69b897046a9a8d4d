/*
 * Shows one clan row of a tournament (avatar, name, win count and an optional rank) and keeps the
 * record. Tapping the avatar shows a waiting popup and requests the full clan info by data.clanId.
 * On success, the waiting popup hides and then the clan info popup opens; on error it just hides.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UiShowClanTourInfor : MonoBehaviour
{
	public Image imgAvatar;

	public Text txtName;

	public Text txtWinCount;

	public Text txtRank;

	public Button btnClickAvatar;

	private ClanTourRecord data;

	private void Start()
	{
		btnClickAvatar.onClick.AddListener(ClickClanAvatar);
	}

	public void Show(ClanTourRecord data, int rank)
	{
		this.data = data;
		imgAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(data.avatar, data.avatarVip);
		txtName.text = data.name;
		txtWinCount.text = data.winCount.ToString("N0");
		// txtRank may be left unassigned on row layouts that have no rank field.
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

	private void CallbackShowData(Clan.ReadFullClanInfoResponse data)
	{
		SingletonPopup<UIWating>.Instance.Hide(delegate
		{
			SingletonPopup<UIClanInfor>.Instance.ShowInfor(data);
		});
	}
}
