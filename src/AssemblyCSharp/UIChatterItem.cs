/*
 * Chat list row that fills two text fields from a ChatterItem's nickname and online status when
 * SetAdapter is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatterItem : MonoBehaviour
{
    public Text nickname;
    public Text onlineStatus;

    public void SetAdapter(ChatterItem item)
    {
        nickname.text = item.nickName;
        onlineStatus.text = item.onlineStatus;
    }

    public void OnClickDeleteConverstaion()
    {

    }

    public void OnClickAddFriend()
    {
    }
}
