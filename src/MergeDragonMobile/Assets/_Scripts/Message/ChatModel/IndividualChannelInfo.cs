/*
 * Groups a chat user's data with its channel UI and chat-head item, with no logic of its own.
 */
using UnityEngine;

public class IndividualChannelInfo
{
    public ChatUserData userData;
    public UIChatChannel chatChannel;
    public UIChatHeadItem chatHead;
}
