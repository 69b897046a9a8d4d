/*
 * Waiting popup that keeps GAMESTATE.isWaitting true while shown and false once hidden. The
 * message overloads hide it, then either run onHidden directly when the message is empty or pass
 * onHidden to a confirm dialog showing the message.
 */
using System;
using ABIPlugins;

public class UIWating : SingletonPopup<UIWating>
{
	public override void Show(Action onShown, bool animate = true, Action onHidden = null)
	{
		GAMESTATE.isWaitting = true;
		base.Show(onShown, animate, onHidden);
	}

	public override void Hide()
	{
		GAMESTATE.isWaitting = false;
		base.Hide();
	}

	public override void Hide(Action onHidden)
	{
		GAMESTATE.isWaitting = false;
		base.Hide(onHidden);
	}

	public void Hide(Action onHidden, string message)
	{
		// Reorders its arguments into the message-first overload with an empty title.
		Hide(message, onHidden, string.Empty);
	}

	public void Hide(string message, Action onHidden = null, string title = "")
	{
		Hide(() =>
		{
			if (string.IsNullOrEmpty(message))
			{
				onHidden?.Invoke();
			}
			else
			{
				SingletonPopup<DialogConfirm>.Instance.Show(message, null, onHidden, title);
			}
		});
	}
}
