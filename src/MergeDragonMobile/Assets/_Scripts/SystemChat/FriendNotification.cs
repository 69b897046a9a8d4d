/*
 * Shows a friend-request badge. The badge is hidden in Awake. While the object is enabled with
 * isFriendNotification set, it listens for RemainFriendRequestEvent and shows the count. Noti
 * shows a "!" badge whatever the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendNotification : MonoBehaviour
{
    public Text number;
    public Image backgroundImg;
    public Animator animator;
    public bool isFriendNotification = true;

    private void Awake()
    {
        this.backgroundImg.enabled = false;
        number.enabled = false;
    }

    private void OnEnable()
    {
        if ((this.isFriendNotification))
        {
            EventManager.AddListener(EventName.RemainFriendRequestEvent, OnFriendRequestCountEvent);
        }
    }

    private void OnDisable()
    {
        if (this.isFriendNotification)
        {
            EventManager.RemoveListener(EventName.RemainFriendRequestEvent, OnFriendRequestCountEvent);
        }
    }

    private void OnFriendRequestCountEvent(object param)
    {
        // The payload must be a boxed int; null or any other type makes this cast throw.
        int newCount = (int)param;
        this.number.text = newCount.ToString();
        // A count of 0 hides the badge, yet the animation still plays.
        this.backgroundImg.enabled = newCount > 0;
        this.number.enabled = newCount > 0;
        this.animator.Play("NotificationAnimation");
    }

    public void Noti()
    {
        this.backgroundImg.enabled = true;
        this.number.enabled = true;
        this.number.text = "!";
        this.animator.Play("NotificationAnimation");
    }
}
