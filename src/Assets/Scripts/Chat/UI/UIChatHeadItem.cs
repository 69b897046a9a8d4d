/*
 * Renders one private-conversation entry in the chat head list, showing nickname, avatar, friend
 * state and an unread notification. Its toggle raises ChatClickEvent and its delete action raises
 * DeleteChatConversationEvent, both carrying a ChannelData parsed from info. Friend events
 * arriving while the object is enabled switch between the add-friend button and the online state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatHeadItem : UIChatUser
{
	public RawImage avarta;
	public Text nickNameText;
	public GameObject addFriendButton;

	public RectTransform rectTransform;
	private Animator mAnimator;
	public Toggle toggle;

	public FriendNotification notification;

	private bool ForceToggleState = false;
	
	void Awake()
	{
		// MoveToTop plays "PopAnimation" through this, so the same object needs an Animator.
		mAnimator = GetComponent<Animator>();
	}

    void OnEnable()
    {
        EventManager.AddListener(EventName.UnfriendEvent, OnUnfriendEvent);
		EventManager.AddListener(EventName.FriendStatusUpdateEvent, OnFriendStatusUpdate);
		EventManager.AddListener(EventName.AcceptFriendRequestSucessEvent, OnAcceptFriendRequestSucessEvent);
		EventManager.AddListener(EventName.ActivePrivateChannel, OnActivePrivateChannel);
		EventManager.AddListener(EventName.AddFriendSuccessEvent, OnAddFriendSuccessEvent);
    }

    void OnDisable()
    {
        EventManager.RemoveListener(EventName.UnfriendEvent, OnUnfriendEvent);
		EventManager.RemoveListener(EventName.FriendStatusUpdateEvent, OnFriendStatusUpdate);
		EventManager.RemoveListener(EventName.AcceptFriendRequestSucessEvent, OnAcceptFriendRequestSucessEvent);
		EventManager.RemoveListener(EventName.ActivePrivateChannel, OnActivePrivateChannel);
		EventManager.RemoveListener(EventName.AddFriendSuccessEvent, OnAddFriendSuccessEvent);
    }

	public void MoveToTop(bool showNoti)
	{
		// The first sibling is the top of the list, so newly active conversations rise above older
		// ones.
		rectTransform.SetAsFirstSibling();
		mAnimator.Play("PopAnimation");

        if(showNoti)
		{
			notification.gameObject.SetActive(true);
			notification.Noti();
		}
	}
	
	public void SetData(ChatUserData info, bool isFriend)
	{
		this.info = info;
		nickNameText.text = info.Nickname;
		UpdateFriendState(isFriend);
		ShowStatus();

		if(info.IsHaveAvatar())
		{
            Singleton<FBAvatarDownloader>.Instance.LoadOrDownloadAvatar(avarta, info.fbId);
		}
	}
	
	void UpdateFriendState(bool isFriend)
	{
		addFriendButton.SetActive(!isFriend);
		// Friends see the online state and non-friends the add-friend button; the two are never
		// shown together.
		onlineStateText.gameObject.SetActive(isFriend);
	}
	
	public void OnDeleteConversationClick()
	{
		EventManager.TriggerEvent(EventName.DeleteChatConversationEvent, ChannelData.Parse(info));
	}

	public void OnAddFriendClick()
	{
		EventManager.TriggerEvent(EventName.AddFriendEvent, info);
	}

	public void OnAddFriendSuccessEvent(object user)
	{
		var info1 = (ChatUserData) user;

		if(info1.IsSameUser(info))
		{
			UpdateFriendState(true);
		}
	}

	public void OnToggleClick(bool isOn)
	{
		// A toggle change made through SetToggleState is skipped here, so showing a conversation
		// from code does not raise ChatClickEvent again; the flag is cleared either way.
		if(isOn && !ForceToggleState)
		{
            HideNotification();
			EventManager.TriggerEvent(EventName.ChatClickEvent, ChannelData.Parse(info));
		}

		ForceToggleState = false;
	}
	
	public void HideNotification()
	{
		notification.gameObject.SetActive(false);
	}
	
	public void OnActivePrivateChannel(object user)
	{
		var id = (string) user;

		if(info.id.Equals(id))
		{
			HideNotification();
		}
	}
	
	public void OnUnfriendEvent(object user)
	{
		// Ignores the payload and asks ChatHandler again, so any unfriend event refreshes every
		// head.
		var isFriend = ChatHandler.Instance.IsFriend(info);
		UpdateFriendState(isFriend);
	}
	
	public void OnAcceptFriendRequestSucessEvent(object itemObj)
	{
		var user = (ChatUserData) itemObj;

		if(user.IsSameUser(info))
		{
			UpdateFriendState(true);
		}
	}
	
	public void SetToggleGroup(ToggleGroup group)
	{
		toggle.group = group;
	}

	public void SetToggleState(bool isOn)
	{
		// The flag is raised only while isOn is set, so OnToggleClick can tell a change from code
		// apart from a user click.
		ForceToggleState = true;
		toggle.isOn = isOn;
		ForceToggleState = false;
	}
}
