/*
 * Pause popup that freezes the game while it is shown: Show sets the ad-pause and item pause flags
 * and sets time scale to zero. Resume plays a click, and only after the hide finishes does it
 * clear both flags, restore time scale 1 and call Relife on GameManager when one exists.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class DialogPauseAds : SingletonPopup<DialogPauseAds>
{
    public Button btnResume;

    void Start()
    {
        if (btnResume != null)
        {
            btnResume.onClick.AddListener(ClickResume);
        }
    }

    public override void Show()
    {
        GAMESTATE.isPauseAds = true;
        ItemManager.isPause = true;
        Time.timeScale = 0f;
        base.Show();
    }

    public void ClickResume()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide(() =>
        {
            GAMESTATE.isPauseAds = false;
            ItemManager.isPause = false;
            Time.timeScale = 1f;
            if (GameManager.Instance != null)
            {
                GameManager.Instance.Relife();
            }
        });
    }
}
