/*
 * A popup that asks the player to log in. The login button starts the FBManager login and hides
 * the popup right away, and the stored callback runs later only if that login reports success.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopupLoginFB : ABIPlugins.SingletonPopup<PopupLoginFB> {
    public Button btnLogin;
    public Button btnClose;
    Action callback;
    void Start()
    {
        btnLogin.onClick.AddListener(()=> { ClickLogin(); });
        btnClose.onClick.AddListener(() => { ClickClose(); });
    }

    public void Show()
    {
        base.Show();
    }

    /// <summary>
    /// The callback field is kept between shows, so a later call to the parameterless Show reuses
    /// the last callback.
    /// </summary>
    public void Show(Action callback)
    {
        this.callback = callback;
        base.Show();
    }

    void ClickLogin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonGame<FBManager>.Instance.OnLoginClick((yes) =>
        {
            if(yes && callback != null)
            {
                callback();
            }
        });
        Hide();
    }

    void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
}
