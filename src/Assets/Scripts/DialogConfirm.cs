/*
 * A singleton popup that shows a message with either a Yes/No button pair or a single Ok button,
 * and stores the callbacks that the buttons run. Show picks the button layout, starts a coroutine
 * that grows the panel to fit the text, and then opens the popup through the base class. Each
 * click handler plays a sound and hands its callback to Hide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ABIPlugins;

public class DialogConfirm : SingletonPopup<DialogConfirm>
{
    private System.Action YesAction;
    private System.Action NoAction;
    public Text textContent, txtTit;
    public Button YesButton, NoButton, OkButton;
    public RectTransform parent;
    public bool checkShow;
    public void Show(string content, System.Action OnYesAction = null, System.Action OnNoAction = null, string tit = "")
    {
        textContent.text = content;
        txtTit.text = tit;
        StartCoroutine(fitSize());
        // With no yes action the dialog is only a notice, so only Ok is shown, and OnClickOk runs
        // whichever actions are set.
        if (OnYesAction == null)
        {
            YesButton.gameObject.SetActive(false);
            NoButton.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(true);
        }
        else
        {
            YesButton.gameObject.SetActive(true);
            NoButton.gameObject.SetActive(true);
            OkButton.gameObject.SetActive(false);
        }

        this.YesAction = OnYesAction;
        this.NoAction = OnNoAction;

        this.Show(null, true);
    }

    public void ShowInapp(string content, System.Action OnYesAction)
    {
        textContent.text = content;

            YesButton.gameObject.SetActive(false);
            NoButton.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(true);

        this.YesAction = OnYesAction;
        // Clears any No action left over from an earlier Show, which would otherwise run when Ok
        // is clicked.
        this.NoAction = null;

        this.Show(null, true);
    }

    public void OnClickNo()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        Hide(() =>
        {
            if (this.NoAction != null) this.NoAction();
        });

	}

	public void OnClickYes()
	{
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        Hide(()=>{
            if (this.YesAction != null) this.YesAction();
        });
	}

	public void OnClickOk()
	{
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        Hide(()=>{
            if (this.YesAction != null) this.YesAction();
            if (this.NoAction != null) this.NoAction();
        });
	}

    public override void Hide()
    {
        // Yes runs here only in the Ok layout, so closing a Yes/No dialog this way never counts as
        // Yes.
        if (this.YesAction != null && OkButton.gameObject.activeSelf) this.YesAction();
        if (this.NoAction != null) this.NoAction();
        base.Hide();
    }

    IEnumerator fitSize()
    {
        // The short wait lets the text's height update for the new content before it is read.
        yield return new WaitForSeconds(0.01f);
        float standarSize = textContent.gameObject.GetComponent<RectTransform>().rect.height;
        Debug.Log(standarSize);
        // Grows the panel by the text height above 26, so 78 adds 52 and 26 adds nothing.
        parent.sizeDelta = new Vector2(parent.sizeDelta.x, parent.sizeDelta.y + (standarSize - 26));
    }

}
