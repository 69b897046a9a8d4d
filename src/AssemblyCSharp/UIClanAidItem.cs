/*
 * Chat entry for a clan item request, with two views. In the beg view the request is still open,
 * and a button lets another member send the item. In the give view the request is approved, and
 * the view shows the requester's name and avatar. SetAdapter picks the view from data.approved.
 * Sending checks validity with DungRequestBehaviour, accepts on the server, deducts the item,
 * mails the requester and republishes the aid as approved. Opening the beg view also asks the
 * server for the aid's current state, so a stale entry hides its button.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class UIClanAidItem : UIMessageBase
{
	/// <summary>
	/// Amount shown per aid type, indexed by aidType minus one: aidType 4 shows 10000, formatted as
	/// "10,000".
	/// </summary>
	private int[] countOfItem = new [] { 1, 1, 1, 10000, 2000, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
	public List<Sprite> spriteItem = new List<Sprite>();

	public ChannelData channelInfo { get; set; }

	public ClanAidData data { get; set; }

	#region Beg

	[Header("Beg")]
	public GameObject obBeg;

	public Image typeItem;

	public Text countItem;

	public Button btnSent;

	#endregion Beg

	#region Give

	[Header("Give")]
	public Text name;

	public GameObject obGive;

	public Image imgAvata;

	#endregion

	private GetClanAid mGetClanAid;

	private void Awake()
	{
		mGetClanAid = gameObject.AddComponent<GetClanAid>();
	}

	private bool isOptMessage;

	private void Start()
	{
		btnSent.onClick.AddListener(SentItem);
	}

	public void SetAdapter(ChatUserData user, ClanAidData data, ChannelData channel, bool isOptMessage)
	{
		this.info = user;
		channelInfo = channel;
		this.data = data;
		this.isOptMessage = isOptMessage;

		// Header is the nickname followed by the local clock time, in a blue rich-text colour tag.
		userInfo.text = string.Format("<color=#0041FFFF>{0} {1}", user.Nickname, string.Format("{0:hh:mm:ss tt}</color>", System.DateTime.Now));

		userInfo.gameObject.SetActive(true);

		if (!string.IsNullOrEmpty(user.fbId) && avartar != null)
		{
			Singleton<FBAvatarDownloader>.Instance.LoadOrDownloadAvatar(avartar, user.fbId);
		}

		// Only aid types 1 to countOfItem.Length (17) are drawn; spriteItem must hold a sprite at
		// each matching index. Other types leave both views as they were.
		if ((int)data.aidType <= countOfItem.Length && (int)data.aidType > 0)
		{
			Debug.Log((int)data.aidType + "Setadapter Chat");
			typeItem.sprite = spriteItem[(int)data.aidType - 1];
			countItem.text = countOfItem[(int)data.aidType - 1].ToString("N0");

			if (data.approved)
			{
				SetUiGive();
			}
			else
			{
				SetUiBeg();
			}
		}
	}

	private void SetUiBeg()
	{
		obBeg.SetActive(true);
		obGive.SetActive(false);

		// The requester's own entry hides the send button.
		if (string.Equals(info.fbId, GAMESTATE.user_id))
		{
			btnSent.gameObject.SetActive(false);
		}

		// Server lookup of the aid; CallBackAidId hides the button if someone already approved it.
		mGetClanAid.Request(data.aidId, CallBackAidId);
	}

	private void SetUiGive()
	{
		obBeg.SetActive(false);
		obGive.SetActive(true);
		name.text = data.name;


		// The avatar is fetched by data.userId, the requester, not by the chat sender in info.
		Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(imgAvata, data.userId);
	}

	/// <summary>
	/// Publishes a copy of the aid flagged as approved on the same channel, so receivers draw the
	/// give view.
	/// </summary>
	void Sent()
	{
		data.approved = true;
		MessageData messageData = new MessageData(MessageCmd.ClanAid, data.ToJson());
		ChatHandler.Instance.SendPublishMessage(channelInfo, messageData);
	}

	/// <summary>
	/// An invalid accept only shows a localized dialog. A valid one shows a waiting popup until
	/// CallbackAccept or CallbackCancel hides it.
	/// </summary>
	void SentItem()
	{
		if (Singleton<DungRequestBehaviour>.Instance.CheckValidAcceptClanAid(data.aidType))
		{
			ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
			DungRequestBehaviour.mAcceptClanAid.Request(data.aidId, CallbackAccept, CallbackCancel);
		}
		else
		{
			ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("market_3"), null, null, string.Empty);
		}
	}

	public void OnClickGiveClanAid()
	{
	}

	public void DisableClanAid()
	{
	}

	void CallbackCancel(string result)
	{
		ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(result, null, string.Empty);

		btnSent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs after the server accepts. It deducts the item locally, replaces the waiting popup with
	/// a localized message built from result, hides the button and sends an inbox note to the
	/// requester. Last, it publishes the approval.
	/// </summary>
	void CallbackAccept(int result)
	{
		Singleton<DungRequestBehaviour>.Instance.MinusClanAid(data.aidType);
        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_give_done", result, null), null, string.Empty);
        
        btnSent.gameObject.SetActive(false);

		Inbox inbox = new Inbox(GAMESTATE.user_id, GAMESTATE.name, data.userId,
                                "Item Request Accepted", 
                                "I accepted your item request, go inside Give & Take section to claim it.");

		// Both inbox callbacks are empty, so the send result does not affect this entry.
		DungRequestBehaviour.mSendInbox.Request(inbox, Callback => { }, Callback => { });

		Sent();
	}

	void CallBackAidId(ClanAid result)
	{
		Debug.Log("=============== Clan Aid Req " + result.aidType + " === Aprroved" + result.approved + "Name Oject" + gameObject.name);
		if (result.approved)
		{
			btnSent.gameObject.SetActive(false);
		}
	}
}
