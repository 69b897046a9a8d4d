/*
 * Renders one aid request row and handles its buttons. Show stores the ClanAid and fills in the
 * name, avatar, item sprite and count. For the user's own request, on a row that has a cancel
 * label, the cancel button becomes a claim button once the request is approved. Cancel then either
 * claims the item or deletes the request. Accept asks DungRequestBehaviour whether the aid can be
 * given, then posts the accept, and the avatar opens the requester's profile. Delete, accept and
 * profile show the waiting popup and hide it in their callbacks.
 */
using System;
using System.Collections.Generic;
using BraroTo.Message.Impl;
using ABIPlugins;
using Firebase.Analytics;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class UiAidPack : MonoBehaviour
{
    [SerializeField] public Image imgItem;
    [SerializeField] public Sprite sprClaim,sprDefault;
    [SerializeField] public Button btnCancel;
    [SerializeField] public Text txtBtnCancel;
    [SerializeField] public Button btnAccept;
    [SerializeField] public Image avatar;
    [SerializeField] public Text name;
    [SerializeField] public Image sptPack;
    [SerializeField] public Text countItem;
    [SerializeField] private Button btnAvatar;
    private ClanAid data;
    /// <summary>
    /// True when the shown row is the user's own approved request; Cancel uses it to choose claim
    /// over delete. It only updates for own requests on rows with a cancel label.
    /// </summary>
    private bool isClaim;
    [SerializeField] public List<Sprite> spriteItem = new();

    /// <summary>
    /// Item count for each aid type, indexed by aidType - 1.
    /// </summary>
    private int[] countOfItem = { 1,1,1,10000,2000,1,1,1,1,1,1,1,1,1,1,1,1 };
    void Start()
    {
        if(btnCancel != null)
            btnCancel.onClick.AddListener(Cancel);
        if(btnAccept != null)
            btnAccept.onClick.AddListener(Accept);
        if(avatar.transform.GetComponent<Button>() != null)
            avatar.transform.GetComponent<Button>().onClick.AddListener(ClickAvatar);
    }

    void ClickAvatar()
    {
        SingletonPopup<UIWating>.Instance.Show();
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // Both outcomes use an overload of CallbackClickAvatar: the response opens the profile,
        // and the bool only closes the waiting popup.
        DungRequestBehaviour.mProfileBehaviour.RequestData(data.userId, CallbackClickAvatar, CallbackClickAvatar);
    }

    public void Show(ClanAid data, bool canAccept = false)
    {
        this.data = data;
        // aidType is 1-based: type 4 reads countOfItem[3] (10000) and spriteItem[3], so spriteItem
        // needs an entry for each type that passes. Types above the table length leave the row
        // unchanged and inactive.
        if ((int)data.aidType <= countOfItem.Length)
        {
            name.text = data.name;
            Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, data.userId);
            sptPack.sprite = spriteItem[(int)data.aidType - 1];
            if(countOfItem[((int)data.aidType) - 1] == 1)
            {
                countItem.text = "x1";
            }
            else
            {
                // Counts above one use thousands grouping; for example, 10000 shows as 10,000 in
                // an English culture.
                countItem.text = countOfItem[((int)data.aidType) - 1].ToString("N0");
            }
            if(string.Equals(data.userId,GAMESTATE.user_id) && txtBtnCancel != null)
            {
                isClaim = data.approved;
                if (data.approved)
                {
                    Debug.Log("vào đây");
                    imgItem.sprite = sprClaim;
                    txtBtnCancel.text = LocalizationManager.Instance.GetLocalizedValue("btn_claim");
                }
                else
                {
                    imgItem.sprite = sprDefault;
                    txtBtnCancel.text = LocalizationManager.Instance.GetLocalizedValue("clan_txt111");
                }
                    
               
            }
            if (btnAccept != null)
            {
                // canAccept defaults to false, so rows shown without it keep accept disabled.
                btnAccept.interactable = canAccept;
              
            }
           
            gameObject.SetActive(true);
           
        }
    }

    public void Cancel()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
     
        // Approved own requests are claimed without the waiting popup. Others are deleted, with
        // both delete callbacks bound to overloads of CallbackCancel.
        if (isClaim)
        {
            DungRequestBehaviour.mClaimClanAid.Request(data.aidId, Callback);
        }
        else
        {
            SingletonPopup<UIWating>.Instance.Show();
            DungRequestBehaviour.mDelClanAid.Request(data.aidId, CallbackCancel, CallbackCancel);
        }
    }

    public void Accept()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // When the check fails, no request is sent and a localized notice is shown instead.
        if (Singleton<DungRequestBehaviour>.Instance.CheckValidAcceptClanAid(data.aidType))
        {
            SingletonPopup<UIWating>.Instance.Show();
            DungRequestBehaviour.mAcceptClanAid.Request(data.aidId, CallbackAccept, CallbackCancel);
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("market_3"));
        }
    }

    void Callback(ClanAidType result)
    {
        Singleton<DungRequestBehaviour>.Instance.AddItemClanAid(result);
        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("btn_done"));
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A false result does nothing here, because DelClanAid follows it with a message that the
    /// string overload handles.
    /// </summary>
    void CallbackCancel(bool result)
    {
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide(LocalizationManager.Instance.GetLocalizedValue("btn_done"));
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles every failure message from delete and accept: it closes the waiting popup with the
    /// message and hides the row.
    /// </summary>
    void CallbackCancel(string result)
    {
        SingletonPopup<UIWating>.Instance.Hide(result);
        gameObject.SetActive(false);
    }

    void CallbackAccept(int result)
    {
        // After a successful accept: deduct the given item, show the localized confirmation with
        // the returned points, and announce the approved aid on the clan chat channel if one is
        // set. Then hide the row and send an inbox note to the requester, with empty callbacks.
        Singleton<DungRequestBehaviour>.Instance.MinusClanAid(data.aidType);
        SingletonPopup<UIWating>.Instance.Hide(LocalizationManager.Instance.GetLocalizedValue("txt_give_done", result));

        var sendData = Singleton<DungRequestBehaviour>.Instance.ConvertToClanAidData(data);
        sendData.approved = true;

        var msg = new MessageData(MessageCmd.ClanAid, sendData.ToJson());
        if (ChatHandler.Instance.ClanChannelInfo != null)
        {
            ChatHandler.Instance.SendPublishMessage(ChatHandler.Instance.ClanChannelInfo, msg);
        }

        gameObject.SetActive(false);

        var inbox = new Inbox(GAMESTATE.user_id, GAMESTATE.name, data.userId, "Item Request Accepted", "I accepted your item request, go inside Give & Take section to claim it.");
        DungRequestBehaviour.mSendInbox.Request(inbox, (Callback) =>
        {

        }, (Callback) =>
        {
           
        });
    }

    void CallbackClickAvatar(GetUserScoreResponse result)
    {
        // The profile popup opens only after the waiting popup has closed, and it reuses the row's
        // current avatar sprite.
        User user = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
        SingletonPopup<UIWating>.Instance.Hide(() =>
        {
            SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, avatar.sprite, false, rankGlobal: result.rankGlobal, rankCountry: result.rankCountry);
        });
    }

    void CallbackClickAvatar(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
    }
}
