/*
 * Base for friend-list rows: it keeps the row's user and sets onlineStateText from status updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatUser : MonoBehaviour
{
	[HideInInspector]
	public ChatUserData info;
	public Text onlineStateText;
	protected StatusData mStatusData;

	/// <summary>
	/// A null status returns early; the text changes only when the status belongs to this row's
	/// user.
	/// </summary>
	public void OnFriendStatusUpdate(object statusObj)
	{
		mStatusData = (StatusData)statusObj;

		if (mStatusData == null)
		{
			return;
		}

		if (info.IsSameUser(mStatusData.user))
		{
			onlineStateText.text = mStatusData.GetReadableStatus();
			return;
		}
	}

	public void ShowStatus()
	{
		if (mStatusData != null)
		{
			onlineStateText.text = mStatusData.GetReadableStatus();
		}
	}
}
