/*
 * Pending friend request row that shows the sender and sends accept or deny as events for
 * UIFriendManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFriendRequestItem : UIChatUser
{

	public RawImage avarta;
	public Text nickNameText;
	public RectTransform rectTransform;

	public void SetData(ChatUserData info)
	{
		this.info = info;
		nickNameText.text = info.Nickname;
		if (info.IsHaveAvatar() && avarta != null)
		{
			Singleton<FBAvatarDownloader>.Instance.LoadOrDownloadAvatar(avarta, info.fbId);
		}
	}

	/// <summary>
	/// Resets the anchored position before moving the row to the top of its parent.
	/// </summary>
	public void MovetToTop()
	{
		rectTransform.anchoredPosition = Vector3.zero;
		rectTransform.SetAsFirstSibling();
	}

	/// <summary>
	/// Both buttons only raise events carrying info; UIFriendManager makes the chat calls and
	/// destroys this row.
	/// </summary>
	public void OAddFriendClick()
	{
		EventManager.TriggerEvent(EventName.AcceptFriendRequestEvent, info);
	}

	public void OnRemoveFriendClick()
	{
		EventManager.TriggerEvent(EventName.DenyFriendRequestEvent, info);
	}
}
