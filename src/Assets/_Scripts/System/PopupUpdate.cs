/*
 * Popup that shows an update message and, on the update button, plays a click sound and opens the
 * store page. On iPhone it uses a fixed App Store address; elsewhere it builds a market address
 * from the app identifier. It then hides itself.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PopupUpdate : SingletonPopup<PopupUpdate>
{
    public Text txtMessage;
    public Button btnUpdate;
    public Button btnClose;

    void Start()
    {
        // Listeners are added in Start, so the buttons do nothing until the object has started.
        btnUpdate.onClick.AddListener(ClickUpdate);
        btnClose.onClick.AddListener(() => Hide());
    }

    public void Show(string message)
    {
        txtMessage.text = message;
        Show();
    }

    void ClickUpdate()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            Application.OpenURL("itms-apps://itunes.apple.com/app/id1443280884");
        else
            Application.OpenURL("market://details?id=" + Application.identifier);
        Hide();
    }
}
