/*
 * A yes/no message popup for the clan screens: it stores the given actions and runs one of them
 * when its button is pressed.
 */
using System;
using UnityEngine.UI;

public class PopupNotification : PopupClan
{
    public Text txtNotification;
    public Button btnYes;
    public Button btnNo;

    System.Action actionYes;
    System.Action actionNo;

    public void Show(string notification, System.Action onYesAction = null, System.Action onNoAction = null)
    {
        this.txtNotification.text = notification;

        this.btnYes.gameObject.SetActive(true);
        // The no button appears only when a no action is given, so passing just a message makes a
        // single-button notice.
        this.btnNo.gameObject.SetActive(onNoAction != null);
        this.actionYes = onYesAction;
        this.actionNo = onNoAction;
        if (onYesAction != null)
        {
            this.actionYes = onYesAction;
        }
        if (onNoAction != null)
        {
            this.btnNo.gameObject.SetActive(true);
            this.actionNo = onNoAction;
        }

        base.Show();
    }

    /// <summary>
    /// Runs the stored yes action, if any, then steps back through ClanHomeManager.BackAction,
    /// which happens even when there is no action.
    /// </summary>
    public void ButtonYes()
    {
        if (this.actionYes != null)
        {
            this.actionYes();
        }
        ClanHomeManager.Instance.BackAction();
    }

    public void ButtonNo()
    {
        if (this.actionNo != null)
        {
            this.actionNo();
        }
        ClanHomeManager.Instance.BackAction();
    }
}
