/*
 * Keeps the chat panel's public channels and one dynamically created private conversation per
 * partner in step with the messages ChatHandler delivers. LoadStart binds the fixed public
 * channels to the default channels and opens any conversation stored in PlayerPrefs. Incoming
 * batches go to the matching public channel, and anything else goes to a private channel keyed by
 * ChannelData.id. The actIndivChannel dictionary pairs each private UIChatChannel with its
 * UIChatHeadItem, so creating, showing and closing must keep the dictionary, the two scene objects
 * and the panel size together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIChannelManager : MonoBehaviour
{
	/// <summary>
	/// Filled position by position from DefaultChannelToJoint in LoadStart; ShowWorldChannel uses
	/// index 0 and ShowCountryChannel index 1.
	/// </summary>
	public UIChatChannel[] publicChannels;
	public RectTransform rectTransform;

	public UIChatChannel chatChannelPrefab;

	public ToggleGroup chatHeadToggleGroup;
	public UIChatHeadItem chatHeadItemPrefab;
	public Transform chatHeadContent;
	public Transform privateChannelParent;

	public Toggle chatTabToggle;

	private int activeChatHeadIndex;
	private ChannelData activePrivateChannel;

	/// <summary>
	/// Passed to AssignChannel as the channel's messageLimit, which TruncateMessages uses to drop
	/// the oldest items once the count goes above it.
	/// </summary>
	public readonly int publicChannelLimitMesssage = 30;
	public readonly int privateChannelLimitMesssage = 20;

	/// <summary>
	/// One entry per open private conversation, keyed by ChannelData.id; ClosePrivateChannel
	/// removes the entry before it destroys that entry's channel and chat head.
	/// </summary>
	private Dictionary<string, IndividualChannelInfo> actIndivChannel = new Dictionary<string, IndividualChannelInfo>();

	public void LoadStart()
	{
		ChatHandler.Instance.SubcribleDefautChannel();

		if(ChatHandler.Instance.DefaultChannelToJoint != null)
		{
			int defautlChannelCount = ChatHandler.Instance.DefaultChannelToJoint.Length;
			
			// publicChannels needs at least as many entries as DefaultChannelToJoint, because each
			// default channel is assigned to the slot with the same index.
			for (int i = 0; i < defautlChannelCount; i++) 
			{
				publicChannels[i].AssignChannel(ChatHandler.Instance.DefaultChannelToJoint[i], publicChannelLimitMesssage);
			}			
		}
		
        // A conversation parked under "OptId" is opened once here, and the key is then blanked so
        // the next LoadStart does not open it again.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("OptId", string.Empty)))
        {
            var data = ChatUserData.Parse(PlayerPrefs.GetString("OptId", string.Empty));
            var channelData = ChannelData.Parse(data);
            ShowOrCreatePrivateChannel(channelData);
            PlayerPrefs.SetString("OptId", string.Empty);
        }

	}

	void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable, so a disabled manager
		// receives no messages or events.
		ChatHandler.Instance.PublishMessagesDelegate += OnGetMessages;
		ChatHandler.Instance.PrivateMessagesDelegate += OnGetPrivateMessages;

        EventManager.AddListener(EventName.DeleteChatConversationEvent, ClosePrivateChannel);
		EventManager.AddListener(EventName.ChatClickEvent, ShowOrCreatePrivateChannel);
	}
	
	void OnDisable()
	{
		ChatHandler.Instance.PublishMessagesDelegate -= OnGetMessages;
		ChatHandler.Instance.PrivateMessagesDelegate -= OnGetPrivateMessages;

        EventManager.RemoveListener(EventName.DeleteChatConversationEvent, ClosePrivateChannel);
		EventManager.RemoveListener(EventName.ChatClickEvent, ShowOrCreatePrivateChannel);

	}
	
	public void OnGetPrivateMessages(ChannelData channelData, ChatUserData sender, MessageData message)
	{
		UpdatePrivateChannel(channelData, new List<ChatUserData>(){ sender }, new List<MessageData>(){ message });
	}

	/// <summary>
	/// Routes a batch to the public channel whose channelInfo matches, or to the private path; if
	/// no public slot matches, the batch is dropped.
	/// </summary>
	public void OnGetMessages(ChannelData channelData, ref List<ChatUserData> senders, ref List<MessageData> messages)
	{
		if(ChatHandler.Instance.IsPublicChannel(channelData))
		{
			for(int i=0; i<publicChannels.Length; i++)
			{
				if(publicChannels[i].channelInfo.IsSameChannel(channelData))
				{
					publicChannels[i].AddNewMessages(senders, messages);
					break;
				}
			}
		}
		else
		{
			UpdatePrivateChannel(channelData, senders, messages);
		}
		
		// The caller's lists are emptied after dispatch; AddNewMessages reads them synchronously,
		// so the channels have consumed every entry before this point.
		senders.Clear();
		messages.Clear();
	}

	/// <summary>
	/// Builds a hidden channel plus its chat head, optionally seeds it with messages, registers
	/// both in actIndivChannel and resizes the panel; callers check ContainsKey first because
	/// Dictionary.Add throws on a duplicate id.
	/// </summary>
	public UIChatChannel InstantiateNewPrivateChannel(ChannelData channelData, List<ChatUserData> senders = null, List<MessageData> messages = null)
	{
		IndividualChannelInfo indivChannelInfo = new IndividualChannelInfo();
        indivChannelInfo.userData = new ChatUserData(channelData.id, channelData.channelName);
        indivChannelInfo.userData.fbId = channelData.fbId;

		UIChatChannel newChannel = (UIChatChannel)Instantiate(chatChannelPrefab, Vector3.zero, Quaternion.identity, privateChannelParent);
		newChannel.rectTransform.localPosition = Vector3.zero;
		// New channels start hidden, so a conversation created by an incoming message stays in the
		// background until ShowOrCreatePrivateChannel shows it.
		newChannel.Hide();
		newChannel.AssignChannel(channelData, privateChannelLimitMesssage);
		
		if(senders != null)
		{
			newChannel.AddNewMessages(senders, messages);
		}
		
		indivChannelInfo.chatChannel = newChannel;
		
		UIChatHeadItem chatHeadItem = (UIChatHeadItem)Instantiate(chatHeadItemPrefab, Vector3.zero, Quaternion.identity, chatHeadContent);
		indivChannelInfo.chatHead = chatHeadItem;
		// activeChatHeadIndex only ever increases, so head names stay distinct even after
		// conversations are closed.
		chatHeadItem.gameObject.name = activeChatHeadIndex + "";
		chatHeadItem.SetData(indivChannelInfo.userData, ChatHandler.Instance.IsFriend(indivChannelInfo.userData));
		chatHeadItem.SetToggleGroup(chatHeadToggleGroup);
		chatHeadItem.SetToggleState(true);
		// The head shows a notification only when the first seeded sender is someone else; with no
		// senders, as from ShowOrCreatePrivateChannel, it just moves to the top.
		chatHeadItem.MoveToTop(senders != null && senders.Count > 0 && !ChatHandler.Instance.IsItMe(senders[0]));

		activeChatHeadIndex++;

		actIndivChannel.Add(channelData.id, indivChannelInfo);

        ChatPanelScaleManager.Instance.UpdateChannelSize();
		return newChannel;
	}

	/// <summary>
	/// Takes object because it is also the ChatClickEvent listener; the payload has to be a
	/// ChannelData or the cast throws.
	/// </summary>
	public void ShowOrCreatePrivateChannel(object channel)
	{
		chatTabToggle.isOn = true;
		var targetChannel = (ChannelData) channel;
		rectTransform.SetAsLastSibling();
		
		var isHaveExistChannel = actIndivChannel.ContainsKey(targetChannel.id);

		if(isHaveExistChannel)
		{
			actIndivChannel[targetChannel.id].chatChannel.Show();
			actIndivChannel[targetChannel.id].chatHead.SetToggleState(true);
		}
		else
		{
			var privateChatChannel = InstantiateNewPrivateChannel(targetChannel);
			privateChatChannel.Show();
		}
        ChatPanelScaleManager.Instance.UpdateChannelSize();
	}

	/// <summary>
	/// An existing conversation gets the messages appended and its head raised with a notification
	/// when the first sender is not the local user and its tab is not on; an unknown id creates a
	/// new hidden conversation.
	/// </summary>
	public void UpdatePrivateChannel(ChannelData channelData, List<ChatUserData> senders = null, List<MessageData> messages = null)
	{
		var hasExitstItem = actIndivChannel.ContainsKey(channelData.id);
			
		if(hasExitstItem)
		{
			if(senders != null)
			{
				actIndivChannel[channelData.id].chatChannel.AddNewMessages(senders, messages);

				if(!ChatHandler.Instance.IsItMe(senders[0])
						&& !actIndivChannel[channelData.id].chatChannel.IsTabActive())
				{
					actIndivChannel[channelData.id].chatHead.MoveToTop(true);
				}
				
			}
		}
		else
		{
			InstantiateNewPrivateChannel(channelData, senders, messages);
		}
	}
	
	public void ClosePrivateChannel(object channel)
	{
		var targetChannel = (ChannelData) channel;
		var hasExitstItem = actIndivChannel.ContainsKey(targetChannel.id);
		
		if(hasExitstItem)
		{
			IndividualChannelInfo channelInfo = actIndivChannel[targetChannel.id];
			
			actIndivChannel.Remove(targetChannel.id);

			// DestroyImmediate removes both objects at once, so they are already gone when
			// UpdateChannelSize runs below.
			DestroyImmediate(channelInfo.chatChannel.gameObject);
			DestroyImmediate(channelInfo.chatHead.gameObject);

            ChatHandler.Instance.UnSubscribeChannel(targetChannel);
        }
	

        // Runs even when the id was not open, so the panel size is recalculated on every close
        // request.
        ChatPanelScaleManager.Instance.UpdateChannelSize();
    }


    public void UpdatePrivateChannel(ChatUserData user, MessageData message)
	{
		publicChannels[2].AddNewMessage(user, message);
	}
	
	public void ShowWorldChannel()
	{
		rectTransform.SetAsLastSibling();
		publicChannels[0].Show();
	}

	public void UpdateWorldChannel(List<ChatUserData> senders, List<MessageData> messages)
	{
		publicChannels[0].AddNewMessages(senders, messages);
	}
	
	public void ShowCountryChannel()
	{
		rectTransform.SetAsLastSibling();
		publicChannels[1].Show();
	}
	
	public void UpdateCountryChangel(List<ChatUserData> senders, List<MessageData> messages)
	{
		publicChannels[1].AddNewMessages(senders, messages);
	}

}
