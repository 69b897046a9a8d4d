/*
 * Popup that opens through the base popup's Show and closes with a UI click sound. The close
 * button is wired in Start to this class's Hide, so clicking it also plays the sound.
 */
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StartPackController : SingletonPopup<StartPackController>
{
	public List<UIElementStartpack> listPack;

	public Button btnClose;

	private List<int> listPackBuyed;

	private bool isEnough;

	private int random;

	private void Start()
	{
		btnClose.onClick.AddListener(Hide);
	}

	public void Show()
	{
		Show(null, true, null);
	}

	public new void Hide()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		base.Hide();
	}
}
