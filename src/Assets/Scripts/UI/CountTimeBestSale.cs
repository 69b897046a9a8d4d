/*
 * Counts down to the end of a sale that lasts a stored number of days, but only during the sale's
 * first day. Outside that window it shows the home screen's first-time button and hides itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountTimeBestSale : MonoBehaviour
{
    private DateTime startTime;
    private TimeSpan countTime;
    private TimeSpan countTimeNew;
    public Text txtTimeBestSale;

    void Start()
    {
        this.startTime = GAMESTATE.timeStartBestSaleInDevice.AddDays((double) GAMESTATE.dataBestSale.totalDaySale);
    }

    void Update()
    {
        this.countTime = Singleton<TimeFromToGoogle>.Instance.UtcNow() - GAMESTATE.timeStartBestSaleInDevice;

        if (this.countTime.TotalSeconds > 0 && this.countTime.TotalSeconds < 24 * 60 * 60)
        {
            this.countTimeNew = this.startTime - Singleton<TimeFromToGoogle>.Instance.UtcNow();

            // TimeSpan.Hours leaves out whole days, so 1 day and 2 hours left shows as 02:00:00.
            this.txtTimeBestSale.text = string.Format("{0:D2}:{1:D2}:{2:D2}", this.countTimeNew.Hours,
                this.countTimeNew.Minutes, this.countTimeNew.Seconds);
        }
        else
        {
            Singleton<HomeController>.Instance.btnFirsttime.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
