/*
 * A popup for writing mail to one user. Show stores the recipient id, fills in the name, clears
 * both inputs and opens the popup. Send builds an Inbox from the sender's GAMESTATE id and name
 * plus the two inputs, shows the waiting overlay and posts it through
 * DungRequestBehaviour.mSendInbox. On success the popup closes and a success dialog appears; on
 * error only the overlay is hidden, with the error passed to it. Send reads the id that Show
 * stored, so Show must run first.
 */
using ABIPlugins;
using Localization;
using UnityEngine.UI;

public class PopupSentMail : SingletonPopup<PopupSentMail>
{
    public Text txtTo;
    public InputField inputTitle;
    public InputField inputContent;
    public Button btnSend;
    public Button btnClose;
    private string toUserId;

    void Start()
    {
        btnSend.onClick.AddListener(Send);
        btnClose.onClick.AddListener(() => { Hide(); });
    }

    public void Show(string toName, string toUserId)
    {
        this.toUserId = toUserId;
        txtTo.text = toName;
        inputTitle.text = string.Empty;
        inputContent.text = string.Empty;
        Show(null, true, null);
    }

    private void Send()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The click sound has already played, but empty content stops the send with no message. An
        // empty title is still allowed.
        if (string.IsNullOrEmpty(inputContent.text))
        {
            return;
        }
        Inbox inbox = new Inbox(GAMESTATE.user_id, GAMESTATE.name, toUserId, inputTitle.text, inputContent.text);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mSendInbox.Request(inbox, success =>
        {
            SingletonPopup<UIWating>.Instance.Hide();
            // The success dialog opens in Hide's completion callback, so it appears only after
            // this popup has closed.
            Hide(() =>
            {
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_success));
            });
        }, error =>
        {
            SingletonPopup<UIWating>.Instance.Hide(error);
        });
    }
}
