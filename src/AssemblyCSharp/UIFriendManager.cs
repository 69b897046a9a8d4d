/*
 * Keeps the friend panel in step with the chat service. Chat callbacks add request rows, and
 * status changes are re-broadcast to the rows as FriendStatusUpdateEvent. Row buttons send events
 * back: add, accept, deny and unfriend. Each handler calls ChatHandler and then adds or removes
 * rows under friendListContent. Friend and request rows share that parent. friendRequestCount is
 * kept beside friendRequestList and sent out through RemainFriendRequestEvent after each change.
 * All subscriptions live only between OnEnable and OnDisable.
 */
using ABIPlugins;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFriendManager : MonoBehaviour
{
	public GameObject friendText;
	public UIFriendItem fiendItemPrefab;
	public UIFriendRequestItem fiendRequestItemPrefab;

	public Transform friendListContent;

	List<UIFriendItem> friendList = new List<UIFriendItem>();
	List<UIFriendRequestItem> friendRequestList = new List<UIFriendRequestItem>();
	/// <summary>
	/// Pending request total, raised on each new request and lowered on each accept or deny.
	/// </summary>
	int friendRequestCount;

	private void OnEnable()
	{
		ChatHandler.Instance.FriendStatusUpdateDelegate += OnFriendStatusUpdate;
		ChatHandler.Instance.FriendRequestDelegate += OnFriendRequestEvent;

		EventManager.AddListener(EventName.AddFriendEvent, OnAddFriendEvent);
		EventManager.AddListener(EventName.AcceptFriendRequestEvent, OnAcceptFriendEvent);
		EventManager.AddListener(EventName.DenyFriendRequestEvent, OnDenyFriendEvent);
		EventManager.AddListener(EventName.UnfriendEvent, OnUnfriendEvent);

	}

	private void OnDisable()
	{
		ChatHandler.Instance.FriendStatusUpdateDelegate -= OnFriendStatusUpdate;
		ChatHandler.Instance.FriendRequestDelegate -= OnFriendRequestEvent;

		EventManager.RemoveListener(EventName.AddFriendEvent, OnAddFriendEvent);
		EventManager.RemoveListener(EventName.AcceptFriendRequestEvent, OnAcceptFriendEvent);
		EventManager.RemoveListener(EventName.DenyFriendRequestEvent, OnDenyFriendEvent);
		EventManager.RemoveListener(EventName.UnfriendEvent, OnUnfriendEvent);

	}

	/// <summary>
	/// The empty-list text is checked 0.2 seconds later, via Invoke, rather than at once.
	/// </summary>
	void CheckHideFriendStatus()
	{
		Invoke("DelayCheckHideFriendStatus", 0.2f);
	}

	void DelayCheckHideFriendStatus()
	{
		// Shows the placeholder text only when no friend or request rows remain under the content.
		friendText.SetActive(friendListContent.childCount == 0);
	}

	void Start()
	{
	}

	/// <summary>
	/// If this user already sent us a request, adding them accepts it and removes its row;
	/// otherwise a request is sent with the text "Hi". On success, both paths add a friend row. A
	/// failure only shows the returned message.
	/// </summary>
	void OnAddFriendEvent(object user)
	{
		ChatUserData friend = (ChatUserData)user;
		ChatHandler.Instance.AddFriend(friend, (success, msg) =>
		{
			if (!success)
			{
				SingletonPopup<DialogConfirm>.Instance.Show(msg, null, null, string.Empty);
			}
			else
			{
				if (ChatHandler.Instance.IsWaitingRequestAccept(friend))
				{
					ChatHandler.Instance.AcceptFriend(friend);
					RemoveFriendRequest(friend);
				}
				else
				{
					ChatHandler.Instance.SendFriendRequest(new ChannelData(friend.id, friend.Nickname), "Hi");
				}

				InstanceFriendItem(friend);
				CheckHideFriendStatus();
				EventManager.TriggerEvent(EventName.AddFriendSuccessEvent, friend);
			}
		});
	}

	/// <summary>
	/// Accept first adds the friend through AddFriend; the request row is removed only if that
	/// succeeds.
	/// </summary>
	void OnAcceptFriendEvent(object user)
	{
		ChatUserData friend = (ChatUserData)user;

		ChatHandler.Instance.AddFriend(friend, (success, msg) =>
		{
			if (!success)
			{
				SingletonPopup<DialogConfirm>.Instance.Show(msg, null, null, string.Empty);
			}
			else
			{
				EventManager.TriggerEvent(EventName.AcceptFriendRequestSucessEvent, friend);
				ChatHandler.Instance.AcceptFriend(friend);
				RemoveFriendRequest(friend);
				InstanceFriendItem(friend);
				CheckHideFriendStatus();
			}
		});
	}

	/// <summary>
	/// Deny does not wait for a server reply before removing the row.
	/// </summary>
	void OnDenyFriendEvent(object user)
	{
		ChatUserData friend = (ChatUserData)user;
		ChatHandler.Instance.DenyFriendRequest(friend);
		RemoveFriendRequest(user);
	}

	/// <summary>
	/// New request rows go to the top of the shared content list.
	/// </summary>
	public void OnFriendRequestEvent(ChatUserData friend)
	{
		UIFriendRequestItem instantiated = Instantiate(fiendRequestItemPrefab, Vector3.zero, Quaternion.identity, friendListContent);
		instantiated.SetData(friend);
		instantiated.MovetToTop();
		friendRequestList.Add(instantiated);
		friendRequestCount++;
		CheckHideFriendStatus();

		EventManager.TriggerEvent(EventName.RemainFriendRequestEvent, friendRequestCount);

	}

	/// <summary>
	/// Relays chat-service status to every enabled UIChatUser row through the event system.
	/// </summary>
	public void OnFriendStatusUpdate(StatusData data)
	{
		EventManager.TriggerEvent(EventName.FriendStatusUpdateEvent, data);
	}

	/// <summary>
	/// The row destroys itself after raising the event, so this only informs the chat service and
	/// drops the reference.
	/// </summary>
	public void OnUnfriendEvent(object itemObj)
	{
		UIFriendItem item = (UIFriendItem)itemObj;
		ChatHandler.Instance.RemoveFriend(item.info);

		friendList.Remove(item);
		CheckHideFriendStatus();
	}

	public UIFriendItem InstanceFriendItem(ChatUserData newFriend)
	{
		UIFriendItem instantiated = Instantiate(fiendItemPrefab, Vector3.zero, Quaternion.identity, friendListContent);
		friendList.Add(instantiated);
		instantiated.SetData(newFriend);
		instantiated.MovetToTop();

		return instantiated;
	}

	/// <summary>
	/// Each row is named by its index, so the first friend's GameObject is named "0".
	/// </summary>
	public void InstanceAllFriendList(List<ChatUserData> friendList)
	{
		for (int i = 0; i < friendList.Count; ++i)
		{
			UIFriendItem instantiatedItem = InstanceFriendItem(friendList[i]);
			instantiatedItem.gameObject.name = i.ToString();
		}

		CheckHideFriendStatus();
	}

	/// <summary>
	/// Destroys the first request row for this user, then lowers friendRequestCount and broadcasts
	/// the new total.
	/// </summary>
	private void RemoveFriendRequest(object user)
	{
		ChatUserData userDataRm = (ChatUserData)user;

		for (int i = 0; i < friendRequestList.Count; i++)
		{
			if (friendRequestList[i].info.IsSameUser(userDataRm))
			{
				UIFriendRequestItem item = friendRequestList[i];
				DestroyImmediate(item.gameObject);
				friendRequestList.RemoveAt(i);
				break;
			}
		}

		friendRequestCount--;

		EventManager.TriggerEvent(EventName.RemainFriendRequestEvent, friendRequestCount);

	}
}
