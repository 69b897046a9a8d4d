/*
 * One row in a clan member list. Show fills the name, avatar and status for a UserPvPClan and
 * moves the row to the top of its parent. Challenge sends a private request to an online member
 * and opens a Photon room for the match, and ClickAvatar loads that member's profile into a
 * leaderboard popup. The last status passed through UpdateStatus is kept in statusUser and decides
 * whether a challenge is sent or a dialog is shown.
 */
using System;
using Localization;
using BraroTo.Message.Impl;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class PvPClanUser : MonoBehaviour {

    public UserPvPClan user = null;
    public Image avatar = null;
    public Text name = null;
    public Image status= null;
    public Text txtStatus = null;
    public Button btnChallen;
    public Button btnClickAvatar;
    
    private int statusUser;

    private void Start()
    {
        btnChallen.onClick.AddListener(Challenge);
        btnClickAvatar.onClick.AddListener(ClickAvatar);
    }

    /// <summary>
    /// A status of 0 hides the row and leaves user unchanged. Any other value stores the user, sets
    /// sibling index 0 so the latest update sits first, and applies the status. The challenge
    /// button's visibility is refreshed from CheckValidatePlay in both cases.
    /// </summary>
    public void Show(UserPvPClan us , int statusUser)
    {
        if(statusUser == 0)
        {
            gameObject.SetActive(false);
        
        }
        else
        {
            transform.SetSiblingIndex(0);
            this.user = us;
            name.text = us.name;
            Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, us.id);
            UpdateStatus(statusUser);
        }
        btnChallen.gameObject.SetActive(Singleton<ClanPvPChat>.Instance.CheckValidatePlay());
    }

    private void Challenge()
    {
        
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Only Online users are challenged; every other status shows a dialog with the user's name
        // followed by the localized text clan_txt86.
        if(statusUser ==(int)ChatUserState.Online)
        {
            // Request order: a private message of type SendRequest, own state set to SendRequest,
            // and a room created from the target's id. Then a PvPGameFlowHandler connection is
            // started with 3f and an empty callback, and userTarget is stored so
            // HandlerListUserClan can reject the room if this user goes Out_Offline. Last, the
            // waiting panel is shown.
            DataMessagePrivate data = new DataMessagePrivate((int)TypePrivateMessage.SendRequest);
            Singleton<ClanPvPChat>.Instance.SendPrivateMusic(
                JsonUtility.ToJson(user),
                data
                );
            Singleton<ClanPvPChat>.Instance.SetUserStatus(ChatUserState.SendRequest);
            Singleton<ClanPvPChat>.Instance.photonPUN.OnClickCreate(user.id);

            TSingleton<PvPGameFlowHandler>.Instance.Connect(callback =>
            {

            }, 3f);

            Singleton<ClanPvPChat>.Instance.userTarget = user;
           Singleton<ClanPvPChat>.Instance.privateMessage.ShowWaitingEnemyAccept(user);
        }else
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(user.name + TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt86"), null);
            
        }

    }
    private void ClickAvatar()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
        // On success the response user is converted, and UIFriendLeaderboard opens only after the
        // waiting popup finishes hiding, reusing this row's avatar sprite. On failure the waiting
        // popup is only hidden.
        DungRequestBehaviour.mProfileBehaviour.RequestData(user.id, new Action<GetUserScoreResponse>(CallbackClickAvatar), new Action<bool>(CallbackClickAvatar));
    }

    private void CallbackClickAvatar(GetUserScoreResponse result)
    {
        User to = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
        

        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(() =>
        {
            ABIPlugins.SingletonPopup<UIFriendLeaderboard>.Instance.Show(to, this.avatar.sprite, false, result.rankGlobal, result.rankCountry);
        }, string.Empty);
    }

     private void CallbackClickAvatar(bool result)
    {
        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(null, string.Empty);
    }


    public void UpdateStatus(int status)
    {
        statusUser = status;
        covertSttToString((ChatUserState)status);
    }
    /// <summary>
    /// Online shows clan_txt87 in green, Out_Of_Turn shows clan_txt88 in red, and every other state
    /// shows the same clan_txt88 text in gray.
    /// </summary>
    private void covertSttToString(ChatUserState state)
    {
        switch (state)
        {
            case ChatUserState.Online:
                txtStatus.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt87");
                txtStatus.color = Color.green;
                status.color = Color.green;
                break;
            case ChatUserState.Out_Of_Turn:
                txtStatus.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt88");
                txtStatus.color = Color.red;
                status.color = Color.red;
                break;
            default:
                txtStatus.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt88");
                txtStatus.color = Color.gray;
                status.color = Color.gray;
                break;
        }
    }
}
