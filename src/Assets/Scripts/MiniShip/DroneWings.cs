/*
 * Shows a shield object for a set number of seconds: SetInfo starts the timer and turns the shield
 * on, and Update counts down each frame and turns it off once time runs out.
 */
using UnityEngine;

public class DroneWings : MonoBehaviour
{
    public GameObject shield;

    float timeLeft;

    public void SetInfo(float timeShield)
    {
        timeLeft = timeShield;
        if (shield != null)
        {
            shield.SetActive(true);
        }
    }

    void Update()
    {
        // A zero or negative timer means idle, so the shield is left as it is.
        if (timeLeft <= 0f)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f && shield != null)
        {
            shield.SetActive(false);
        }
    }
}
