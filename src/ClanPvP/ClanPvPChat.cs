/*
 * In-process clan chat and match invitations. Every live instance registers in a static list, and
 * messages go straight to methods on other instances that share the same channel, taken from the
 * current clan PvP match id. Start builds the local user, replays the status of instances already
 * on the channel, registers itself and announces Online. ActionBack and OnDestroy announce
 * leaving. Private messages drive the invitation flow: a request shows an accept panel, an accept
 * switches to Playing and shows the join-room panel, and a refusal resets to Online and leaves the
 * room.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClanPvPChat : Singleton<ClanPvPChat>
{
    /// <summary>
    /// Shared by all instances; an entry stays until OnDestroy or ActionBack removes it.
    /// </summary>
    private static readonly List<ClanPvPChat> online = new List<ClanPvPChat>();

    public ClanPvPPhotonPUN photonPUN;
    public UiPrivateMessage privateMessage;
    public HandlerListChat listChat;
    public HandlerListUserClan listUser;
    public UserPvPClan userTarget;
    public ChatUserState userStatus = ChatUserState.Online;

    private UserPvPClan me;
    private string meJson;
    private string channel;
    private readonly HashSet<string> knownUsers = new HashSet<string>();

    private void Start()
    {
        if (photonPUN == null)
        {
            photonPUN = gameObject.GetComponent<ClanPvPPhotonPUN>() ?? gameObject.AddComponent<ClanPvPPhotonPUN>();
        }
        me = new UserPvPClan(GAMESTATE.name, GAMESTATE.user_id, GAMESTATE.clanInfo != null ? GAMESTATE.clanInfo.clanId : 0);
        meJson = JsonUtility.ToJson(me);
        channel = GAMESTATE.clanPvPMatch != null ? GAMESTATE.clanPvPMatch.matchId : string.Empty;
        // Replays existing peers before registering, so this instance fills its own user list and
        // never receives its own status.
        for (int i = 0; i < online.Count; i++)
        {
            if (online[i].channel == channel)
            {
                ReceiveStatus(online[i].meJson, online[i].me, (int)online[i].userStatus);
            }
        }
        online.Add(this);
        SetUserStatus(ChatUserState.Online);
    }

    private void OnDestroy()
    {
        // Remove is false when ActionBack already removed this instance, so leaving is announced
        // only once.
        if (online.Remove(this))
        {
            Publish(ChatUserState.Out_Offline);
        }
    }

    /// <summary>
    /// Playing needs turns left and the Online state. Turn 1 checks 4 crystals, turn 2 checks 2
    /// crystals, and turn 3 or more checks 10000 gold.
    /// </summary>
    public bool CheckValidatePlay()
    {
        int turn = GAMESTATE.turnPlayClanPvP;
        if (turn <= 0 || userStatus != ChatUserState.Online)
        {
            return false;
        }
        if (turn >= 3)
        {
            return Singleton<GoldInapp>.Instance.CheckGold(10000);
        }
        return Singleton<GoldInapp>.Instance.CheckCrystal(turn == 2 ? 2 : 4);
    }

    public void SetUserStatus(ChatUserState state)
    {
        userStatus = state;
        Publish(state);
    }

    public void SendPublicMessage(string message)
    {
        // Delivers to every instance on the channel, this one included, so the sender sees its own
        // message.
        for (int i = 0; i < online.Count; i++)
        {
            ClanPvPChat chat = online[i];
            if (chat.channel == channel && chat.listChat != null)
            {
                chat.listChat.ReceveListChat(new string[] { meJson }, new object[] { message });
            }
        }
    }

    /// <summary>
    /// target is user JSON. The message goes to the first other instance whose user matches, and is
    /// silently dropped if none does.
    /// </summary>
    public void SendPrivateMusic(string target, DataMessagePrivate message)
    {
        UserPvPClan targetUser = JsonUtility.FromJson<UserPvPClan>(target);
        for (int i = 0; i < online.Count; i++)
        {
            if (online[i] != this && online[i].me.Equal(targetUser))
            {
                online[i].ReceivePrivateMessage(meJson, me, message);
                return;
            }
        }
    }

    public void HideWaiting()
    {
        if (privateMessage == null)
        {
            return;
        }
        // All three waiting panels are hidden together, whichever one was showing.
        privateMessage.WaitingToAccept.SetActive(false);
        privateMessage.WaitingJoinRoom.SetActive(false);
        privateMessage.WaitingEnemyAccept.SetActive(false);
    }

    public void RejectRoom()
    {
        userTarget = null;
        HideWaiting();
        // Leaves the room with an empty completion callback before returning to Online.
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() => { });
        SetUserStatus(ChatUserState.Online);
    }

    public void ActionBack()
    {
        HideWaiting();
        // Leaving is published while still listed. After removal, OnDestroy finds nothing to
        // remove and stays silent.
        SetUserStatus(ChatUserState.Out_Offline);
        online.Remove(this);
        Singleton<WaitScene>.Instance.LoadScene("ClanHome");
    }

    private void Publish(ChatUserState state)
    {
        for (int i = 0; i < online.Count; i++)
        {
            if (online[i] != this && online[i].channel == channel)
            {
                online[i].ReceiveStatus(meJson, me, (int)state);
            }
        }
    }

    private void ReceiveStatus(string userJson, UserPvPClan user, int status)
    {
        // Without a user list nothing is tracked, not even knownUsers.
        if (listUser == null)
        {
            return;
        }
        // Out_Offline forgets the user. Otherwise Add runs first, so every user becomes known. A
        // newly seen user from the same clan whose status is not OffLine is first added as
        // OffLine, then updated to the real status.
        if (status == (int)ChatUserState.Out_Offline)
        {
            knownUsers.Remove(user.id);
        }
        else if (knownUsers.Add(user.id) && me != null && user.idClan == me.idClan && status != (int)ChatUserState.OffLine)
        {
            listUser.UpdateUser(userJson, (int)ChatUserState.OffLine);
        }
        listUser.UpdateUser(userJson, status);
    }

    private void ReceivePrivateMessage(string senderJson, UserPvPClan sender, DataMessagePrivate message)
    {
        // A request is refused automatically back to the sender unless this user is Online and has
        // a private message panel.
        if (message.type == (int)TypePrivateMessage.SendRequest)
        {
            if (userStatus != ChatUserState.Online || privateMessage == null)
            {
                SendPrivateMusic(senderJson, new DataMessagePrivate(ChatMsgType.RefuseMatch));
                return;
            }
            userTarget = sender;
            privateMessage.ShowWaitingToAccept(sender);
        }
        else if (message.type == ChatMsgType.AcceptMatch)
        {
            userTarget = sender;
            // Accepting moves this user to Playing, which also tells the channel and blocks
            // further requests.
            SetUserStatus(ChatUserState.Playing);
            if (privateMessage != null)
            {
                privateMessage.WaitingEnemyAccept.SetActive(false);
                privateMessage.ShowWaitingJoinRoom(sender);
            }
        }
        else if (message.type == ChatMsgType.RefuseMatch)
        {
            RejectRoom();
        }
    }
}
