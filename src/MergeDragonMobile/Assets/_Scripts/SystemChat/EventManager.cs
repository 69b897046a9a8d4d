/*
 * Provides a global publish-subscribe hub with two separate registries: string names carrying no
 * data, and EventName values carrying one object argument. The first AddListener for a key creates
 * its UnityEvent. TriggerEvent invokes every listener of that key and does nothing if none was
 * ever added. FriendNotification pairs AddListener and RemoveListener in OnEnable and OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public enum EventName
{
    RemainFriendRequestEvent = 1,
    FriendAddEvent = 2,
    RefreshFriendsList = 3,
    JoinChannelEvent = 4,
    BlockUser = 5,
    OnPausePressedEvent = 6,
    UpdateLatestGameIdEvent = 7,
    UpdateFriendsDataEvent = 8,
    EventReceiveUserGiftEvent = 10,
    EventRoomMessage = 11,
    /// <summary>
    /// Members without a value continue from 11, so FriendStatusUpdateEvent is 12, UnfriendEvent 13
    /// and JointPWMEvent 22; no member has 9.
    /// </summary>
    FriendStatusUpdateEvent, UnfriendEvent, AddFriendEvent, AddFriendSuccessEvent, AcceptFriendRequestEvent, AcceptFriendRequestSucessEvent, DenyFriendRequestEvent, ChatClickEvent, DeleteChatConversationEvent, ActivePrivateChannel, JointPWMEvent,
}

/// <summary>
/// A concrete non-generic subclass lets Unity serialise a UnityEvent that takes an argument.
/// </summary>
[System.Serializable]
public class UnityEventObject : UnityEvent<object>
{

}

public class EventManager : Singleton<EventManager>
{
    /// <summary>
    /// String keys live apart from the EventName registry, even when the text matches a member
    /// name.
    /// </summary>
    Dictionary<string, UnityEvent> eventDic = new Dictionary<string, UnityEvent>();
    Dictionary<EventName, UnityEventObject> eventDictionary = new Dictionary<EventName, UnityEventObject>();

    public static void AddListener(string name, UnityAction action)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDic.TryGetValue(name, out thisEvent))
        {
            thisEvent.AddListener(action);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(action);
            Instance.eventDic.Add(name, thisEvent);
        }
    }

    public static void RemoveListener(string name, UnityAction action)
    {
        // Returns without effect when no Instance exists; the EventName overloads read Instance
        // without this check.
        if (Instance == null)
            return;

        UnityEvent thisEvent = null;
        if (Instance.eventDic.TryGetValue(name, out thisEvent))
        {
            thisEvent.RemoveListener(action);
        }
    }

    public static void TriggerEvent(string name)
    {
        UnityEvent thisEvent = null;
        if (Instance && Instance.eventDic.TryGetValue(name, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }

    public static void AddListener(EventName eventName, UnityAction<object> listener)
    {
        UnityEventObject thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEventObject();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveListener(EventName eventName, UnityAction<object> listener)
    {
        UnityEventObject thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Passes param as is to every listener, so each listener's cast must match what the sender
    /// passes.
    /// </summary>
    public static void TriggerEvent(EventName eventName, object param = null)
    {
        UnityEventObject thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke(param);
        }
    }
}
