/*
 * Shows a user's picture in an avatar Image. Awake keeps the starting sprite as the default, and
 * each Show resets to it before requesting the picture through FB.API. A reply applies only if the
 * id is unchanged, so late responses for an earlier id are ignored.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ShowUGroupFriend : MonoBehaviour
{
	public Image avatar;

	private Sprite defaultAvatar;

	private string userId = string.Empty;

	private void Awake()
	{
		defaultAvatar = avatar.sprite;
	}

	public void Show(string id)
	{
		userId = id ?? string.Empty;
		avatar.sprite = defaultAvatar;
		if (string.IsNullOrEmpty(userId))
		{
			return;
		}
		string requested = userId;
		FB.API(leaderboad.Getpicture(requested, 100, 100), HttpMethod.GET, result =>
		{
			if (result.Error != null || result.Texture == null || requested != userId)
			{
				return;
			}
			avatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
		});
	}
}
