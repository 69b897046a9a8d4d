/*
 * Message popup. Show sets the text and opens it. OK plays a click and hides. The go-page button
 * opens GAMESTATE.Mes.Url and hides Giftcontrol's message button.
 */
using UnityEngine;
using ABIPlugins;
using UnityEngine.UI;

public class UIDialogMessage : SingletonPopup<UIDialogMessage>
{
    public Button btnOk;
    public Button btnGoPage;
    public Text txtContent;
    
	void Start ()
    {
		// Checked once in Start, so a later change to Mes.type does not reveal the go-page button.
		if (GAMESTATE.Mes.type != 0)
        {
            btnGoPage.gameObject.SetActive(true);
        }

        btnOk.onClick.AddListener(()=> 
        {
            ClickOK();
        });

        btnGoPage.onClick.AddListener(()=>
        {
            ClickGoPage();
        });
    }

    public void Show (string content)
	{
		txtContent.text = content;
		Show(null, true, null);
	}

    public void ClickOK ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide();
	}

    public void ClickGoPage()
    {
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Application.OpenURL(GAMESTATE.Mes.Url);
		Singleton<Giftcontrol>.Instance.btnMessage.gameObject.SetActive(false);
    }
}
