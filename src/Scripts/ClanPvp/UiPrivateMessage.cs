/*
 * Runs the private-message side of a clan PvP challenge through three panels: WaitingToAccept for
 * an incoming challenge, WaitingEnemyAccept for one this player sent, and WaitingJoinRoom once a
 * match is accepted. Replies go to the other player as DataMessagePrivate messages through
 * ClanPvPChat, addressed by Targetuser, the JSON of the current opponent. Chat status is set to
 * Playing on accept and back to Online on reject, leave, cancel or opponent disconnect. Accepting
 * also writes the opponent into GAMESTATE.dataEndClanPvP and joins the room through photonPUN.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiPrivateMessage : MonoBehaviour
{
    /// <summary>
    /// Placeholder name shown in every name field until real data arrives.
    /// </summary>
    public string nameDefaul = "Loading...";
    public Sprite avatarDefaul;
    /// <summary>
    /// JSON form of the current opponent from JsonUtility, replaced by each Show method and used as
    /// the message target.
    /// </summary>
    string Targetuser;
    UserPvPClan thisUser;

    /// <summary>
    /// On resume all three panels are hidden; the room is left on both pause and resume.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            WaitingToAccept.SetActive(false);
            WaitingJoinRoom.SetActive(false);
            WaitingEnemyAccept.SetActive(false);
        }
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() => { });
    }
    private void OnEnable()
    {
    }

    [Header("WaitingAccept")]
    public GameObject WaitingToAccept;
    public Text timeWaitingToAccept;
    public Text name;
    public Image avatar;
    public Button btnAccept;
    public Button btnReject;
    void Start()
    {
        btnAccept.onClick.AddListener(ClickAccept);
        btnReject.onClick.AddListener(ClickReject);
        btnCancel.onClick.AddListener(Cancel);

        btnLeave.onClick.AddListener(Leave);
        // Fills this player's own side of the join-room panel once, from GAMESTATE, at Start.
        mAvatarClan.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(mAvatar, GAMESTATE.user_id);
        mName.text = GAMESTATE.name;
        mNameClan.text = GAMESTATE.clanInfo.name;
    }

    public void ShowWaitingToAccept(UserPvPClan user)
    {
        Targetuser = JsonUtility.ToJson(user);
        thisUser = user;
        // Placeholders are set first so the fields show nameDefaul and avatarDefaul until the name
        // is set and the download fills the avatar.
        ClearDataWaitingToAccept();
        name.text = user.name;
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, user.id);
        WaitingToAccept.SetActive(true);

    }

    void ClearDataWaitingToAccept()
    {
        name.text = nameDefaul;
        avatar.sprite = avatarDefaul;
    }

    void ClickAccept()
    {
        WaitingToAccept.SetActive(false);
        SenMessageAccept();


        // Stored before the match so the end screen's history record names the opponent.
        GAMESTATE.dataEndClanPvP.opName = thisUser.name;
        GAMESTATE.dataEndClanPvP.opUserId = thisUser.id;




        Singleton<ClanPvPChat>.Instance.photonPUN.OnClickJoin(GAMESTATE.user_id);

        ShowWaitingJoinRoom(thisUser);

    }

    public void SenMessageAccept()
    {
        // The message carries only its type, with an empty payload.
        DataMessagePrivate msg = new DataMessagePrivate(ChatMsgType.AcceptMatch, string.Empty);
        Singleton<ClanPvPChat>.Instance.SendPrivateMusic(Targetuser, msg);
        Singleton<ClanPvPChat>.Instance.SetUserStatus(ChatUserState.Playing);
    }
    
    public void ClickReject()
    {
        DataMessagePrivate msg = new DataMessagePrivate(ChatMsgType.RefuseMatch, string.Empty);
        Singleton<ClanPvPChat>.Instance.SendPrivateMusic(Targetuser, msg);
        Singleton<ClanPvPChat>.Instance.SetUserStatus(ChatUserState.Online);
        WaitingToAccept.SetActive(false);
    }


    [Header("WaitingJoinRoom")]
    public Button btnLeave;
    public GameObject WaitingJoinRoom;
    public Text timeWaitingJoinRoom;
    public Image mAvatarClan;
    public Image mAvatar;
    public Text mName;
    public Text mNameClan;
    public Image AvatarClan;
    public Image Avatar;
    public Text Name;
    public Text NameClan;
    public GameObject Waiting;
    public GameObject ready;
    public void ShowWaitingJoinRoom(UserPvPClan user)
    {
        btnLeave.gameObject.SetActive(false);
        // Drops any pending OpenCancel from an earlier WaitingEnemyAccept, so it cannot fire after
        // this panel opens.
        CancelInvoke();
        Targetuser = JsonUtility.ToJson(user);
        ClearDataWaitingJoinRoom();
        WaitingJoinRoom.SetActive(true);
        // The leave button stays hidden until EnableBtnLeave turns it on after 20 seconds.
        StartCoroutine(EnableBtnLeave());
        Invoke("EnableBtnLeave", 20f);
    }

    IEnumerator EnableBtnLeave()
    {
        yield return new WaitForSeconds(20f);
        btnLeave.gameObject.SetActive(true);
    }

    void ClearDataWaitingJoinRoom()
    {
        Name.text = nameDefaul;
        Avatar.sprite = avatarDefaul;
        NameClan.text = nameDefaul;
    }

    /// <summary>
    /// Closes the join panel and resets status to Online; unlike Leave, it sends no message and
    /// does not leave the room.
    /// </summary>
    public void EnemyDisconected()
    {
        WaitingJoinRoom.SetActive(false);
        Singleton<ClanPvPChat>.Instance.SetUserStatus(ChatUserState.Online);

    }
    public void Leave()
    {
        DataMessagePrivate msg = new DataMessagePrivate(ChatMsgType.RefuseMatch, string.Empty);
        Singleton<ClanPvPChat>.Instance.SendPrivateMusic(Targetuser, msg);
        Singleton<ClanPvPChat>.Instance.HideWaiting();
        WaitingJoinRoom.SetActive(false);
        Singleton<ClanPvPChat>.Instance.SetUserStatus(ChatUserState.Online);
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() => { });
    }

    [Header("WaitingEnemyAccept")]
    public GameObject WaitingEnemyAccept;
    public Button btnCancel;
    public Image AvatarEnemy;
    public Text NameEnemy;
    public Text timeEnemyAccept;
    public void ShowWaitingEnemyAccept(UserPvPClan user)
    {
        btnCancel.gameObject.SetActive(false);
        // Cancels any pending invoke, including an earlier OpenCancel, before a new one is
        // scheduled.
        CancelInvoke();
        Targetuser = JsonUtility.ToJson(user);
        ClearDataWaitingEnemyAccept();
        WaitingEnemyAccept.SetActive(true);
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(AvatarEnemy, user.id);
        NameEnemy.text = user.name;

        // The cancel button stays hidden for 20 seconds after the panel opens.
        Invoke("OpenCancel", 20f);
    }

    void OpenCancel()
    {
        btnCancel.gameObject.SetActive(true);
    }
    void ClearDataWaitingEnemyAccept()
    {
        AvatarEnemy.sprite = avatarDefaul;
        NameEnemy.text = nameDefaul;
    }

    public void Cancel()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        WaitingEnemyAccept.SetActive(false);
        DataMessagePrivate msg = new DataMessagePrivate(ChatMsgType.RefuseMatch, string.Empty);
        Singleton<ClanPvPChat>.Instance.SendPrivateMusic(Targetuser, msg);
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() => { });
        Debug.Log(Targetuser);
        Singleton<ClanPvPChat>.Instance.SetUserStatus(ChatUserState.Online);

    }
}
