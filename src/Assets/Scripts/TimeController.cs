/*
 * Counts timebonus up once per second from the moment the object is enabled and shows it as mm:ss;
 * for example, 75 shows 01:15. After UpdatePvPRemainTime is called, the text shows the given
 * string instead, while counting continues.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour
{
    public int timebonus;
    public Text txtTime;
    bool isPvPCountdown;

    void OnEnable()
    {
        StartCoroutine(Tick());
    }

    IEnumerator Tick()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            timebonus++;
            if (!isPvPCountdown && txtTime != null)
            {
                txtTime.text = (timebonus / 60).ToString("00") + ":" + (timebonus % 60).ToString("00");
            }
        }
    }

    public void UpdatePvPRemainTime(string remainTime)
    {
        isPvPCountdown = true;
        if (txtTime != null)
        {
            txtTime.text = remainTime;
        }
    }
}
