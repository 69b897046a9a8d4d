    /*
     * Drives one chat tab, whether public, clan or one-to-one. It turns incoming MessageData into
     * item prefabs under content and sends the player's typed or emotion messages through
     * ChatHandler, subject to a send-rate check. Consecutive plain texts from the same sender are
     * merged into the last bubble, while play-with-me and clan-aid commands get their own items.
     * mMessages is kept to messageLimit by deleting the oldest items. AssignChannel has to run
     * before messages arrive, since channelInfo and messageLimit feed item creation and
     * truncation. The clan region gates input on clan membership read from PlayerPrefs. The
     * play-with-me region runs the bet, validation, connection and room-creation chain that starts
     * a chat challenge.
     */
    using System;
    using System.Collections.Generic;
    using ABIPlugins;
    using BraroTo;
    using Localization;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIChatChannel : MonoBehaviour
    {
	    public Toggle tabToggle;
	    public ChannelType channelType;
	    public Text channelNameText;
	    public UIMessageItem optChatMessage;
	    public UIMessageItem myChatMessage;
	    public UIPlayWithMeItem pwmItemPrefab;
	    public UIClanAidItem clanAidItemPrefab;
	    public FriendNotification notification;
	    public Button clanAidButton;
	    public InputField InputFieldChat;
	    public Button emotionButton;
	    public Button pwmButton;
	    public Button goClanButton;
	    public GameObject clanMsg;
	    
	    public Transform content;
	    /// <summary>
	    /// Bubble that the next plain text may be appended to; only InstanceNewSenderWithMessage
	    /// sets it, always to a UIMessageItem, and the command items reset it to null.
	    /// </summary>
	    private UIMessageBase mLastSenderMessage;
	    
	    public readonly List<UIMessageBase> mMessages = new List<UIMessageBase>();
	    public RectTransform rectTransform;
	    /// <summary>
	    /// Counter used only to name spawned items; truncation never lowers it, so names keep
	    /// increasing.
	    /// </summary>
	    private int messageIndex;
	    public ChannelData channelInfo;
	    public int messageLimit;
	    
	    private PWMData mLastPWMData;
	    
	    //to check Send message
	    private ChatTimeValidator mChatTimeValidator;
	    
	    void Awake()
	    {
		    // Created here before any send, so SendOnEnterOrClick can always ask it whether the
		    // next message is allowed yet.
		    mChatTimeValidator = new ChatTimeValidator();
        
		    // Event
		    InputFieldChat.onEndEdit.AddListener(value =>
		    {
			    OnEnterSend();
		    });
        
		    emotionButton.onClick.AddListener(() =>
		    {
			    OnClickEmotion();
		    });

		    pwmButton.onClick.AddListener(() =>
		    {
			    ClickRaisePWMEvent();
		    });
			
		    tabToggle.onValueChanged.AddListener(value =>
		    {
			    OnToggleValueChange(value);
		    });
		    //Clan
		    CheckClanTabState();
		    // Invoke looks the method up by its name string, so renaming CheckActiveClanTab
		    // silently stops this delayed check.
		    Invoke("CheckActiveClanTab", 0.5f);
	    }
	    #region Clan
	    private void CheckClanTabState()
	    {
		    if(goClanButton != null)
		    {
			    goClanButton.onClick.AddListener(() =>
			    {
					ClickGoClan();
			    });
		    }

		    if(clanAidButton != null)
		    {
			    clanAidButton.onClick.AddListener(() =>
			    {
				    ClickClanAidMsg();
			    });
		    }

		    // Only the clan layout has clanMsg, and that branch also needs clanAidButton to be
		    // assigned; outside a clan (empty "clanId") the input, emotion and play-with-me
		    // controls are disabled and the join message is shown.
		    if(clanMsg != null)
		    {
                var clanId = PlayerPrefs.GetString("clanId", string.Empty);
			    var inClan = !String.IsNullOrEmpty(clanId);
			    clanMsg.SetActive(!inClan);
			    clanAidButton.gameObject.SetActive(inClan);
			    InputFieldChat.interactable = inClan;
			    emotionButton.interactable = inClan;
			    pwmButton.interactable = inClan;
		    }
	    }
	    
	    private void CheckActiveClanTab()
	    {
		    var hasTriggerClanTab = PlayerPrefs.GetInt("showClanTab", 0);
		    // Selects and raises this tab only when the "showClanTab" pref is 1 and this is the
		    // clan channel; the pref is read but not reset here.
		    if (hasTriggerClanTab == 1 && channelType == ChannelType.Clan)
		    {
			    tabToggle.isOn = true;
			    rectTransform.SetAsLastSibling();
		    }
	    }
	    #endregion
	    #region Event
	    void OnEnable()
	    {
		    EventManager.AddListener(EventName.JointPWMEvent, OnPWMEvent);
		    EventManager.AddListener(EventName.DeleteChatConversationEvent, ClosePrivateChannel);
	    }
	    void OnDisable()
	    {
		    EventManager.RemoveListener(EventName.JointPWMEvent, OnPWMEvent);
		    EventManager.RemoveListener(EventName.DeleteChatConversationEvent, ClosePrivateChannel);
	    }

	    public void ClosePrivateChannel(object channel)
	    {
		    // When any conversation is deleted, every public channel turns its tab back on, so a
		    // tab is selected after the private one is destroyed.
		    if (channelType == ChannelType.Public && tabToggle != null)
		    {
			    tabToggle.isOn = true;
		    }
	    }
	    
		public void OnPWMEvent(object obj)
		{
		}

		#endregion
		#region Channel-Chat
        
		public void AssignChannel(ChannelData channelData, int messageLimit)
		{
			channelInfo = channelData;
			channelNameText.text = channelData.channelName;
			this.messageLimit = messageLimit;
			if(tabToggle != null)
			{
				// Joining the panel's ToggleGroup keeps at most one channel tab on, so turning
				// this one on turns the others off.
				tabToggle.group = ChatPanelManager.Instance.chatToggleGroup;
			}
		}
		
	    public void Show()
	    {
		    // In Unity UI the last sibling draws on top, so Show brings the panel forward; Hide
		    // sends it to the back.
		    rectTransform.SetAsLastSibling();

		    if(tabToggle != null)
			{
				tabToggle.isOn = true;
			}
	    }
	    
	    public void OnToggleValueChange(bool isOn)
	    {
            if(channelInfo != null)
            {
			    // Fires on every change, on or off, with the channel id; each chat head compares
			    // this id with its own and hides its notification on a match.
			    EventManager.TriggerEvent(EventName.ActivePrivateChannel, channelInfo.id);
            }
		    if(isOn && channelType == ChannelType.Clan)
		    {
			    notification.gameObject.SetActive(false);
			    if (PlayerPrefs.GetInt("IdClan", 0) != 0)
			    {
				    PlayerPrefs.SetInt("AidClan2", 1);
			    }
		    }
	    }
	    
	    public void Hide()
	    {
		    rectTransform.SetAsFirstSibling();
		    if(tabToggle != null)
		    {
			    tabToggle.isOn = false;
		    }
	    }
	    
	    public void AddNewMessage(ChatUserData user, MessageData msg)
	    {
		    // RaisePWM adds a challenge item and clears mLastSenderMessage, so the next text from
		    // the same user starts a fresh bubble.
		    if(msg.cmd == MessageCmd.RaisePWM)
		    {
			    bool isOpDungachmu = !ChatHandler.Instance.IsItMe(user);
			    var message = (UIPlayWithMeItem)Instantiate(pwmItemPrefab, Vector3.zero, Quaternion.identity, content);
			    message.gameObject.name = messageIndex.ToString();
			    message.SetAdapter(user, PWMData.Parse(msg.msg), channelInfo, isOpDungachmu, channelType == ChannelType.Individual);
			    mMessages.Add(message);
				
			    mLastSenderMessage = null;
			    messageIndex++;
			    TruncateMessages();
		    }
		    else if(msg.cmd == MessageCmd.JointPWM 
		    || msg.cmd == MessageCmd.CancelPWM)
		    {
				// Join and cancel add nothing; they disable every play-with-me item whose room
				// code equals the one in the payload.
				for(int i=0; i<mMessages.Count; i++)
				{
					if(mMessages[i].IsOfType<UIPlayWithMeItem>())
					{
						var pwmItem = (UIPlayWithMeItem)mMessages[i];
						if(pwmItem.data.roomCode.Equals(PWMData.Parse(msg.msg).roomCode))
						{
							BPDebug.LogMessage("DisablePWM AddNewMessage");
							pwmItem.DisablePWM();
						}
					}
				}
		    }
		    else if(msg.cmd == MessageCmd.ClanAid)
		    {
			    var isOpDungach = !ChatHandler.Instance.IsItMe(user);
			    var message = (UIClanAidItem) Instantiate(clanAidItemPrefab, Vector3.zero, Quaternion.identity,
				    content);
			    message.gameObject.name = messageIndex.ToString();
			    var data = ClanAidData.Parse(msg.msg);
			    // Copies the message's fbId onto the sender object passed in, so the caller's
			    // ChatUserData is changed too.
			    user.fbId = msg.fbId; //Add fbId thu cong
			    message.SetAdapter(user, data, channelInfo, isOpDungach);
			    mMessages.Add(message);
			    mLastSenderMessage = null;
			    messageIndex++;
			    TruncateMessages();
		    }
		    else
		    {
			    var emotionSprite = EmotionManager.Instance.GetEmotionSprite(msg.msg);
			    // Plain text is merged only when the last bubble is from the same user, is not an
			    // emotion and the new message is not an emotion; for example A "hi", A "yo" share
			    // one bubble, A's emotion then starts a new one, and A's next "ok" starts another
			    // because the last bubble is an emotion.
			    if (mLastSenderMessage != null && mLastSenderMessage.info.IsSameUser(user) && !mLastSenderMessage.isEmotionMsg)
			    {
				    if (emotionSprite == null)
				    {
					    UpdateLastSenderMsg(msg);
				    }
				    else
				    {
					    InstanceNewSenderWithMessage(user, msg, emotionSprite);    
				    }
			    }
			    else
			    {
				    InstanceNewSenderWithMessage(user, msg, emotionSprite);
			    }
		    }
		    // Runs after every command type, so even a join or cancel from another user can light
		    // the clan notification while the clan tab is off.
		    CheckShowClanNoti(user);
	    }
	    
	    private void CheckShowClanNoti(ChatUserData user)
	    {
		    if (channelType == ChannelType.Clan && !ChatHandler.Instance.IsItMe(user) && !tabToggle.isOn)
		    {
			    notification.gameObject.SetActive(true);
			    notification.Noti();
		    }
	    }

	    private void CheckHideClanNoti()
	    {
		    if (channelType == ChannelType.Clan)
		    {
			    notification.gameObject.SetActive(false);
		    }
	    }
	    
	    public void AddNewMessages(List<ChatUserData> senders, List<MessageData> messages)
	    {
		    // Pairs senders[i] with messages[i], so messages must hold at least as many entries as
		    // senders.
		    for(int i=0; i<senders.Count; i++)
		    {
			    AddNewMessage(senders[i], messages[i]);
		    }
	    }
			
	    public void OnClickEmotion()
	    {
		    EmotionManager.Instance.Show(OnEmotionEnter);
	    }
		
	    public void OnEmotionEnter(string code)
	    {
		    SendOnEnterOrClick(code);
	    }
		    
	    public void OnEnterSend()
	    {
		    SendOnEnterOrClick();
	    }

	    private void SendOnEnterOrClick(string emotionCode = "")
	    {
		    // Nothing happens when both the input text and the emotion code are empty.
		    if(string.IsNullOrEmpty(InputFieldChat.text) && string.IsNullOrEmpty(emotionCode))
		    {
			    return;
		    }

		    //Kiem tra xem gui tin nhan trong thoi gian cho phep hay khong?
		    if (!mChatTimeValidator.IsCanSendNextMsg())
		    {
			    // A refused send shows the waiting time and returns before the input is cleared,
			    // so the typed text is kept.
			    SingletonPopup<DialogConfirm>.Instance.Show(
				    string.Format(
					    LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.text_waiting_x_seconds),
					    mChatTimeValidator.WaitingTimeForNextMsg), null);
			    return;
		    }
		    
		    //Gui tin nhan thong thuong - gui theo message text hoac emotion text
		    if(channelType == ChannelType.Individual)
		    {
			    // An emotion code takes precedence, and the typed text is then cleared without
			    // being sent; one-to-one messages skip the 100-character cut used for public
			    // sends.
			    var msgText = string.IsNullOrEmpty(emotionCode) ? InputFieldChat.text : emotionCode;
			    var msg = new MessageData(MessageCmd.Chat, msgText);
			    ChatHandler.Instance.SendChatMessage(channelInfo, msg);
			    InputFieldChat.text = string.Empty;
		    }
		    else
		    {
			    //Kiem tra du dieu kien text message
			    SendPublishMessage(emotionCode);
		    }
	    }

	    private void SendPublishMessage(string emotionCode = "")
	    {
		    // Public sends are capped at 100 characters by GetCutChatMsg, and the input is emptied
		    // after sending in every case.
		    var msgText = GetCutChatMsg(InputFieldChat.text);
		    if (!string.IsNullOrEmpty(emotionCode))
		    {
				msgText = emotionCode;
		    }
			var msg = new MessageData(MessageCmd.Chat, msgText);
		    ChatHandler.Instance.SendPublishMessage(channelInfo, msg);
		    InputFieldChat.text = string.Empty;
	    }

	    private string GetCutChatMsg(string originMsg)
	    {
				string msgText = originMsg;
				// Keeps the first 100 characters: a 150-character message becomes its first 100,
				// and 100 or fewer pass through unchanged.
				if(originMsg.Length > 100)
				{
					msgText = originMsg.Substring(0, 100);
				}
				return msgText;
	    }

	    private void SendPrivateMessage()
	    {
				string msgText = GetCutChatMsg(InputFieldChat.text);
			    var msg = new MessageData(MessageCmd.Chat, msgText);
				ChatHandler.Instance.SendPrivateMessage(channelInfo, msg);
				InputFieldChat.text = string.Empty;
	    }
	    
	    /// <summary>
	    /// UPDATE LAST MESSAGE OF LAST SENDER
	    /// </summary>
	    /// <param name="msg"></param>
	    private void UpdateLastSenderMsg(MessageData msg)
	    {
		    ((UIMessageItem)mLastSenderMessage).AddChatMessage(msg);
	    }

	    
	    public void ClickGoClan()
	    {
		    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

		    if (GAMESTATE.isClan)
		    {
			    // Chưa vượt màn 20
			    if (DecodeData.Get(GAMESTATE.LEVEL) < 20)
			    {
				    SingletonPopup<DialogConfirm>.Instance.Show(
					    LocalizationManager.Instance.GetLocalizedValue(
						    LocalizationKey.msg_pass_x_lv_campaign_first, 20));
			    }
			    else if (!string.IsNullOrEmpty(PlayerPrefs.GetString("currentID")))
			    {
				    GAMESTATE.user_id = PlayerPrefs.GetString("currentID");
				    GAMESTATE.name = PlayerPrefs.GetString("NameUser", string.Empty);
				    Singleton<DungRequestBehaviour>.Instance.InitClan();
			    }
			    else
			    {
				    SingletonPopup<UIInputName>.Instance.Show(delegate
				    {
					    Singleton<DungRequestBehaviour>.Instance.InitClan();
				    });
			    }
		    }
		    else
		    {
			    SingletonPopup<DialogConfirm>.Instance.Show(
				    LocalizationManager.Instance.GetLocalizedValue(
					    LocalizationKey.msg_coming_soon));
		    }
	    }

	    #endregion
	    #region PlayWithMe

	    public void ClickRaisePWMEvent()
	    {
		    SingletonPopup<PWMModePopup>.Instance.Show((bet, betType) =>
		    {
			    // The level gate is checked after the bet is chosen, so a player below level 5
			    // sees the bet popup before being refused.
			    if (DecodeData.Get(GAMESTATE.LEVEL) < 5)
			    {
				    SingletonPopup<DialogConfirm>.Instance.Show(
					    LocalizationManager.Instance.GetLocalizedValue(
						    LocalizationKey.msg_pass_x_lv_campaign_first, 4), null);
				    return;
			    }

			    // Coin bets are checked against gold and crystal bets against crystals; the &&
			    // pairs bind before the ||, so each bet type is tested only against its own
			    // currency.
			    if (betType == BetType.Coin && Singleton<GoldInapp>.Instance.CheckGold(bet)
			        || betType == BetType.Crystal && Singleton<GoldInapp>.Instance.CheckCrystal(bet))
			    {
				    Singleton<WaitScene>.Instance.ShowLoading();
				    RequestMananger.ValidateBeforePlay((ok) =>
				    {
					    if (ok)
					    {
						    TSingleton<PvPGameFlowHandler>.Instance.SetPhotoEventCallback(PVPMode.PVPSingle);

						    ConnectPhoton((success) =>
						    {
							    var level = DecodeData.Get(GAMESTATE.LEVEL);
							    var cp = PlayerPrefs.GetInt("CombatPower", 30000);
							    // The challenge data records bet, bet type, level and the
							    // "CombatPower" pref, defaulting to 30000 when unset; its roomCode
							    // later names the room, and other clients match their play-with-me
							    // items by it.
							    mLastPWMData = new PWMData(bet, betType, level, cp);

							    var msg = new MessageData(MessageCmd.RaisePWM, mLastPWMData.ToJson());
							    SendPWMMessage(msg);

							    //store info and handle by homescene
							    ItemManager.pwmChannelInfo = channelInfo;
							    ItemManager.pwmData = mLastPWMData;
							    ItemManager.maxPlayer = 2;

							    Singleton<WaitScene>.Instance.HideLoading();

							    // create room
							    PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, mLastPWMData.bet,
								    mLastPWMData.betType, mLastPWMData.roomCode.ToString(), PVPType.PvP1vs1Chat, 3);

							    UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower,
								    roomFilter =>
								    {
									    // Random-mode settings are applied to the config before
									    // the room filter from GetQuickRoomFilter is attached,
									    // then the room is created with the challenge's code.
									    ItemManager.ParsePvPRandomConfig(ref config);
									    config.roomFilters = roomFilter;
									    TSingleton<PvPGameFlowHandler>.Instance.CreateRoomWithCode(config);
								    });
						    });
					    }
					    else
					    {
						    Singleton<WaitScene>.Instance.HideLoading();
					    }
				    });
			    }
			    else
			    {
				    // Not enough of the chosen currency shows a notice whose confirm action opens
				    // the store on the matching gold or crystal page.
				    SingletonPopup<DialogConfirm>.Instance.Show(
					    LocalizationManager.Instance.GetLocalizedValue(
						    betType == BetType.Coin ? LocalizationKey.msg_you_not_enough_gold
							    : LocalizationKey.msg_you_not_enough_crystal),
					    () =>
					    {
						    SingletonPopup<DialogInapp>.Instance.Show(
							    betType == BetType.Coin ? (int) DialogStoreMode.Gold
								    : (int) DialogStoreMode.Crystal, true);
					    }, null, string.Empty);
			    }
		    });
	    }

	    public void ClickClanAidMsg()
	    {
		    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		    Debug.Log("ClanAid");

		    // The waiting popup stays up until one of the two callbacks below hides it; the error
		    // overload passes the message to Hide.
		    SingletonPopup<UIWating>.Instance.Show();
		    DungRequestBehaviour.mGetClanAidInfo.Request((delayAskTime, delayAcceptTime) => { CallBackClickClanAid(delayAskTime, delayAcceptTime); },
			    (error) => { CallBackClickClanAid(error); });
	    }
	    private void CallBackClickClanAid(string result)
	    {
		    SingletonPopup<UIWating>.Instance.Hide(result);
	    }
	    private void CallBackClickClanAid(long delayAskTime, long delayAcceptTime)
	    {
		    // On success the "AidClan3" pref is set, and the clan aid popup opens only after the
		    // waiting popup has closed.
		    PlayerPrefs.SetInt("AidClan3", 1);
		    SingletonPopup<UIWating>.Instance.Hide(delegate
		    {
			    SingletonPopup<PopupClanAid>.Instance.Show(delayAskTime, delayAcceptTime);
		    });
	    }
	    private void SendPWMMessage(MessageData msg)
	    {
		    // One-to-one channels send privately and mark ItemManager.pwmPublicChannel false;
		    // every other channel type publishes and marks it true.
		    if (channelType == ChannelType.Individual)
		    {
			    ItemManager.pwmPublicChannel = false;
			    ChatHandler.Instance.SendPrivateMessage(channelInfo, msg);
		    }
		    else
		    {
			    ItemManager.pwmPublicChannel = true;
			    ChatHandler.Instance.SendPublishMessage(channelInfo, msg);
		    }
	    }

	    private void ConnectPhoton(Action<bool> callback)
	    {
		    TSingleton<PvPGameFlowHandler>.Instance.Connect(callback, 3f);
	    }
	    
	    private void InstanceNewSenderWithMessage(ChatUserData userInfo, MessageData msgInfo, Sprite emotionSprite)
	    {
	    	var isNotMe = !ChatHandler.Instance.IsItMe(userInfo);
		    // Other users' messages use optChatMessage and the local user's use myChatMessage; the
		    // new item becomes mLastSenderMessage so later texts can merge into it.
		    var message = (UIMessageItem)Instantiate(isNotMe ? optChatMessage : myChatMessage, Vector3.zero, Quaternion.identity, content);
		    message.gameObject.name = messageIndex.ToString();
		    message.SetAdapter(userInfo, isNotMe, msgInfo, channelType == ChannelType.Individual, emotionSprite);
		    
		    mMessages.Add(message);
		    mLastSenderMessage = message;
		    messageIndex++;
		    TruncateMessages();
	    }

	    #endregion

	    public void TruncateMessages(){
		    // A limit of zero or less means no cap; with limit 30 and 32 items, the two oldest are
		    // deleted and then removed from the front of the list.
		    if(messageLimit <= 0 || mMessages.Count <= messageLimit)
		    {
			    return;
		    }
		    var truncateNumber = mMessages.Count - messageLimit;

		    for(int i=0; i<truncateNumber; i++)
		    {
			    var msgItem = mMessages[i];
			    msgItem.Delete();
		    }

		    mMessages.RemoveRange(0, truncateNumber);
	    }
	    
	    public bool IsTabActive()
		{
			// Reads tabToggle directly, so channels queried through this need a toggle assigned.
			return tabToggle.isOn;
		}
    }
