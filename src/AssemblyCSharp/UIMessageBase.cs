/*
 * Base for chat message views: holds the sender, header text and avatar, and turns avatar taps
 * into a request to open a chat.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBase : MonoBehaviour
{
	[HideInInspector]
	public ChatUserData info;
	public Text userInfo;
	public RawImage avartar;
	public bool isEmotionMsg;
	protected bool isPrivateChannel = false;

	/// <summary>
	/// Ignored in private channels and on the local user's own messages; otherwise raises
	/// ChatClickEvent with a channel built from the sender.
	/// </summary>
	public void OnAvatarClick()
	{
		if (isPrivateChannel)
		{
			return;
		}
		if (ChatHandler.Instance.IsItMe(info))
		{
			return;
		}
		ChannelData channelInfo = ChannelData.Parse(info);
		channelInfo.fbId = info.fbId;
		EventManager.TriggerEvent(EventName.ChatClickEvent, channelInfo);
	}

	public void Delete()
	{
		DestroyImmediate(gameObject);
	}

	/// <summary>
	/// True when this view is, or derives from, T.
	/// </summary>
	public bool IsOfType<T>()
	{
		return this is T;
	}
}
