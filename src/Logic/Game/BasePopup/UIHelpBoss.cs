/*
 * Static help popup that only opens and closes; its close button plays a click sound before
 * hiding.
 */
using UnityEngine;
using ABIPlugins;
using UnityEngine.UI;

public class UIHelpBoss : SingletonPopup<UIHelpBoss>
{
	public Button btnClose;

	void Start()
	{
		btnClose.onClick.AddListener(()=> { ClickClose(); });
	}

	public void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide();
	}

    public void Show()
    {
        Show(null, true, null);
    }
}
