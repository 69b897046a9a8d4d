/*
 * Wires the message, gift and subscription buttons. After a two-second wait, players above level 3
 * see at most one of the message or subscription buttons.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Giftcontrol : Singleton<Giftcontrol>
{
    public Button btnMessage;
    public Button btnGift;
    public Button btnSubscription;
    public List<Sprite> listSubs = new List<Sprite>();
    private void Start()
    {
        btnMessage.onClick.AddListener(() =>
        {
            ClickMessage();
        });
        btnGift.onClick.AddListener(() =>
        {
            ClickGift();
        });
        btnSubscription.onClick.AddListener(() =>
        {
            ClickSubs();
        });
        StartCoroutine(Init());
    }

    System.Collections.IEnumerator Init()
    {
        yield return new WaitForSeconds(2);
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) > 3)
        {
            // The message button takes priority. The subscription button appears only when there
            // is no message and the subscription state is not Nothing.
            if (GAMESTATE.IsMessage == 1)
            {
                btnMessage.gameObject.SetActive(true);
            }
            else if (SubscriptionManager.showSubscription != SubscriptionState.Nothing)
            {
                // The state's integer value minus one indexes listSubs, so value 1 uses
                // listSubs[0]; listSubs needs an entry for every state that can reach here.
                btnSubscription.image.sprite = listSubs[(int)(SubscriptionManager.showSubscription - 1)];
                btnSubscription.image.SetNativeSize();
                btnSubscription.gameObject.SetActive(true);
            }
        }
    }

    public void ClickGift() { Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK); Singleton<WaitScene>.Instance.LoadScene("Gift"); }
    public void ClickMessage() { Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK); ABIPlugins.SingletonPopup<UIDialogMessage>.Instance.Show(GAMESTATE.Mes.Content); }

    public void ClickSubs() { Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);  ABIPlugins.SingletonPopup<UiSubscription>.Instance.Show(); }
}
