/*
 * Declares top-level delegate types, each fixing only the parameter list a handler must accept;
 * nothing here holds state or runs logic. OnGetMessages takes both lists by ref, so a handler can
 * swap the caller's list objects, not just change their contents.
 */
using System;
using System.Collections.Generic;

public delegate void OnCountDownTick(TimeSpan remainTime);
public delegate void OnEmotionEnter(string code);
public delegate void OnFriendRequestEvent(ChatUserData friend);
public delegate void OnFriendStatusUpdate(StatusData statusData);
public delegate void OnGetMessages(ChannelData channelInfo, ref List<ChatUserData> senders, ref List<MessageData> messages);
public delegate void OnGetPrivateMessages(ChannelData channelInfo, ChatUserData sender, MessageData message);
public delegate void OnReceivedLeaderBoardUserEvent(PvPRankUser[] topUsers, int minBestValue);
public delegate void OnReceivedUserInfoEvent(PvPRankUser user);
public delegate void OnTick(DateTime now);
public delegate void OnTournamentEvent(EventFireState state);
public delegate void OnTournamentStateChange(EventState state, UITourInfo info);
public delegate void OpponentPVPSkinEndEvent(int ship);
public delegate void OpponentPVPSkinStartEvent(int ship);
