/*
 * Chat bubble for a text or emotion message. SetAdapter chooses the layout from emotionSprite and
 * builds the name-and-time header. The avatar loads at most once per item; AddChatMessage appends
 * later text from the same sender to this bubble.
 */
using ABIPlugins;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageItem : UIMessageBase
{
	public Image background;
	public Image emotion;
	public Text chatMessage;
	bool isAvatarLoaded = false;
	private ContentScaler scaler = null;

	private void Awake()
	{
		// SetAdapter uses scaler without a null check, so the ContentScaler must be on the same
		// object.
		scaler = GetComponent<ContentScaler>();
	}

	public void SetAdapter(ChatUserData user, bool isOptMessage, MessageData msgInfo, bool isPrivateChannel, Sprite emotionSprite = null)
	{
		this.isPrivateChannel = isPrivateChannel;
		info = user;
		// The sender's fbId is overwritten with the one carried by the message.
		info.fbId = msgInfo.fbId;

		// An emotion message shows only the sprite, with no text, bubble background or content
		// scaling.
		if (emotionSprite != null)
		{
			isEmotionMsg = true;
			emotion.gameObject.SetActive(true);
			userInfo.gameObject.SetActive(false);
			emotion.sprite = emotionSprite;
			chatMessage.text = string.Empty;
			background.enabled = false;
            scaler.enabled = false;
			// isOptMessage puts the nickname before the time. A missing time uses the local clock,
			// such as "03:05:09 PM". Without it, the emotion header stays hidden.
			if (isOptMessage)
			{
				if (!string.IsNullOrEmpty(msgInfo.time))
				{
					userInfo.text = string.Format("<color=#ffffff>{0} {1}</color>", user.Nickname, msgInfo.time);
				}
				else
				{
					userInfo.text = string.Format("<color=#ffffff>{0} {1}</color>", user.Nickname, string.Format("{0:hh:mm:ss tt}", System.DateTime.Now));
				}
				userInfo.gameObject.SetActive(true);
			}
			else
			{
				if (!string.IsNullOrEmpty(msgInfo.time))
				{
					userInfo.text = msgInfo.time;
				}
				else
				{
					userInfo.text = string.Format("{0:hh:mm:ss tt}", System.DateTime.Now);
				}
				userInfo.gameObject.SetActive(false);
			}
		}
		else
		{
			isEmotionMsg = false;
            scaler.enabled = true;
			// Text messages always show the header; the nickname is added, in pink, only when
			// isOptMessage is true.
			if (isOptMessage)
			{
				if (!string.IsNullOrEmpty(msgInfo.time))
				{
					userInfo.text = string.Format("<color=#fb078b>{0}</color> {1}", user.Nickname, msgInfo.time);
				}
				else
				{
					userInfo.text = string.Format("<color=#fb078b>{0}</color> {1}", user.Nickname, string.Format("{0:hh:mm:ss tt}", System.DateTime.Now));
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(msgInfo.time))
				{
					userInfo.text = msgInfo.time;
				}
				else
				{
					userInfo.text = string.Format("{0:hh:mm:ss tt}", System.DateTime.Now);
				}
			}
			emotion.gameObject.SetActive(false);
			userInfo.gameObject.SetActive(true);
			chatMessage.text = msgInfo.msg;
			background.enabled = true;
		}

		// isAvatarLoaded stops repeat downloads when the same item is set up again.
		if (!string.IsNullOrEmpty(msgInfo.fbId) && avartar != null && !isAvatarLoaded)
		{
			isAvatarLoaded = true;
			Singleton<FBAvatarDownloader>.Instance.LoadOrDownloadAvatar(avartar, info.fbId);
		}
	}

	/// <summary>
	/// Appends on a new line, so "a" followed by "b" shows "a\nb".
	/// </summary>
	public void AddChatMessage(MessageData msg)
	{
		chatMessage.text = string.Format("{0}\n{1}", chatMessage.text, msg.msg);
	}
}
