/*
 * Runs a one-shot countdown for the PVP random mode. Init records whether the mode is open and, if
 * it is, starts a clock that ends remainTime milliseconds after AsynDateTime's current time. Each
 * tick passes the clock's string to timeTickListener, and the timeout flips the open flag before
 * calling timeoutListener.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PVPRandomModeController : TSingleton<PVPRandomModeController>
{
    public CountDownClock clock;
    private bool isOnline;
    public TimeTickEvent timeTickListener;
    public TimeOutEvent timeoutListener;

    private bool isInit;

    public PVPRandomModeController()
    {

    }

    public void Init(bool isOnline, long remainTime)
    {
        // Only the first call takes effect, so a second call with a new remainTime does not
        // restart the clock.
        if (isInit) return;
        isInit = true;

        this.isOnline = isOnline;
        if (isOnline)
        {
            if (clock == null)
            {
                clock = CountDownClock.CreateClockInstance(true);
            }
            var timeOutDate = AsynDateTime.Instance.now + TimeSpan.FromMilliseconds(remainTime);
            clock.StartCountDown(timeOutDate, OnTimeTick, OnTimeOut);
        }
    }

    public bool IsInitialize
    {
        get
        {
            return isInit;
        }
    }

    public bool IsRandomShipOpening()
    {
        return isOnline;
    }

    private void OnTimeTick(string data)
    {
        if (timeTickListener != null)
        {
            timeTickListener.Invoke(data);
        }
    }

    private void OnTimeOut()
    {
        // This toggles the flag rather than clearing it, so after a timeout from the open state
        // IsRandomShipOpening returns false.
        isOnline = !isOnline;
        if (timeoutListener != null)
        {
            timeoutListener.Invoke();
        }
    }

}
