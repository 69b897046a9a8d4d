/*
 * Friend-list row that shows a friend's nickname and avatar and listens for friend status events
 * while enabled. Its buttons raise an unfriend event for UIFriendManager or open a private chat
 * channel with the friend.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFriendItem : UIChatUser
{
	public RawImage avarta;
	public Text nickNameText;
	[HideInInspector]
	public string nickname;

	public RectTransform rectTransform;

	/// <summary>
	/// The subscription is paired with OnDisable so inactive rows get no status updates.
	/// </summary>
	private void OnEnable()
	{
		EventManager.AddListener(EventName.FriendStatusUpdateEvent, OnFriendStatusUpdate);
	}

	private void OnDisable()
	{
		EventManager.RemoveListener(EventName.FriendStatusUpdateEvent, OnFriendStatusUpdate);
	}

	public void SetData(ChatUserData info)
	{
		this.info = info;
		nickname = info.Nickname;
		nickNameText.text = info.Nickname;

		if (info.IsHaveAvatar())
		{
			Singleton<FBAvatarDownloader>.Instance.LoadOrDownloadAvatar(avarta, info.fbId);
		}
	}

	public void MovetToTop()
	{
		rectTransform.SetAsFirstSibling();
	}

	/// <summary>
	/// The event fires before the row is destroyed, so UIFriendManager can still read info and
	/// remove this row from its list.
	/// </summary>
	public void OnUnfriendClick()
	{
		EventManager.TriggerEvent(EventName.UnfriendEvent, this);
		DestroyImmediate(gameObject);
		return;

	}

	public void OnChatClick()
	{
		UIChannelManager chatScreen = FindObjectOfType<UIChannelManager>();
		chatScreen.ShowOrCreatePrivateChannel(ChannelData.Parse(info));
	}

	public void OnPlayWithMeClick()
	{
	}
}
