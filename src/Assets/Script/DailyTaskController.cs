using UnityEngine;

public class DailyTaskController : MonoBehaviour
{
    public GameObject notification;
    // Start is called before the first frame update
    void Start()
    {
        // Set once at Start from the static totals, so later gold changes do not refresh it.
        this.notification.SetActive(DailyTaskManager.GetNotifiCation());
    }
}
