/*
 * Lets the player request clan aid of the configured type with one button. Beg shows the waiting
 * popup and sends the request through DungRequestBehaviour.mAskClanAid; on success the popup is
 * hidden, PopupClanAid shows the ask with the returned delay and the aid is posted to clan chat,
 * while on failure the popup is hidden with the error text.
 */
using ABIPlugins;
using System;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class UiBegClan : MonoBehaviour
{
	public ClanAidType type;

	public Button btnBeg;

	public PopupClanAid mPopupClanAid;

	private void Start()
	{
		// The listener is added in Start, so the button does nothing before Start has run.
		btnBeg.onClick.AddListener(Beg);
	}

	public void Active()
	{
		btnBeg.interactable = true;
	}

	public void InActive()
	{
		btnBeg.interactable = false;
	}

	public void Beg()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		SingletonPopup<UIWating>.Instance.Show();
		// The two Callback overloads are picked by delegate type: DelegateAskClanAid binds the
		// (ClanAid, long) version and Action<string> binds the string version.
		DungRequestBehaviour.mAskClanAid.Request(type, new AskClanAid.DelegateAskClanAid(Callback), new Action<string>(Callback));
	}

	private void Callback(ClanAid result, long timeDelaySent)
	{
		Debug.Log((object)result.aidId);
		SingletonPopup<UIWating>.Instance.Hide(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_want_done"), null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
		// The server aid is converted to ClanAidData and serialised as JSON inside a ClanAid chat
		// message.
		ClanAidData clanAidData = Singleton<DungRequestBehaviour>.Instance.ConvertToClanAidData(result);
		MessageData msg = new MessageData(MessageCmd.ClanAid, clanAidData.ToJson());
		mPopupClanAid.ShowAsk(timeDelaySent);
		// The chat message is sent only when a clan channel is known; the ask popup is shown
		// either way.
		if (ChatHandler.Instance.ClanChannelInfo != null)
		{
			Debug.Log((object)"Sent Message Aid Pack");
			ChatHandler.Instance.SendPublishMessage(ChatHandler.Instance.ClanChannelInfo, msg);
		}
	}

	private void Callback(string result)
	{
		// On failure the waiting popup is hidden with the error text in place of the success text.
		SingletonPopup<UIWating>.Instance.Hide(result, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
	}
}
