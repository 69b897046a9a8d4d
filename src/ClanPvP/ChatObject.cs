/*
 * Fills one chat row with the sender's name (blank if there is no user) and the message, then
 * moves the row to the end of its parent so it is drawn last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatObject : MonoBehaviour
{
    public Text nameText;
    public Text messageText;

    public void Show(UserPvPClan user, string message)
    {
        nameText.text = user != null ? user.name : string.Empty;
        messageText.text = message;
        transform.SetAsLastSibling();
    }
}
