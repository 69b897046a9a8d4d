/*
 * Counts down in unscaled real time, reports each new whole second as an hh:mm:ss string, and then
 * fires a timeout. Both start methods funnel into Begin, which resets the state and ticks at once
 * so the first text appears without waiting a frame. Update then subtracts frame time and ticks
 * while counting, and StopCount only freezes the count.
 */
using System;
using UnityEngine;

public class CountDownClock : MonoBehaviour
{
    TimeTickEvent tickEvent;
    TimeOutEvent timeOutEvent;
    float remainSeconds;
    int lastShownSecond = -1;
    bool isCounting;

    public static CountDownClock CreateClockInstance(bool dontDestroy)
    {
        GameObject obj = new GameObject("[CountDownClock]");
        if (dontDestroy)
        {
            DontDestroyOnLoad(obj);
        }
        return obj.AddComponent<CountDownClock>();
    }

    public static string FormatTime(int hours, int minutes, int seconds)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }

    public void StartCountDown(DateTime endTime, TimeTickEvent onTick, TimeOutEvent onTimeOut)
    {
        // An end time in the past gives a negative span; Begin clamps it to zero, so the timeout
        // fires on the first tick.
        Begin((float)(endTime - AsynDateTime.Now).TotalSeconds, onTick, onTimeOut);
    }

    public void StartCountdown(int hours, int minutes, int seconds, TimeTickEvent onTick, TimeOutEvent onTimeOut)
    {
        Begin(hours * 3600f + minutes * 60f + seconds, onTick, onTimeOut);
    }

    public void StopCount()
    {
        isCounting = false;
    }

    void Begin(float seconds, TimeTickEvent onTick, TimeOutEvent onTimeOut)
    {
        tickEvent = onTick;
        timeOutEvent = onTimeOut;
        remainSeconds = Mathf.Max(0f, seconds);
        lastShownSecond = -1;
        isCounting = true;
        Tick();
    }

    void Update()
    {
        if (!isCounting)
        {
            return;
        }
        remainSeconds -= Time.unscaledDeltaTime;
        Tick();
    }

    void Tick()
    {
        // Ceiling keeps a second on screen until it has fully elapsed, so 4.2 seconds left shows
        // 00:00:05.
        int whole = Mathf.Max(0, Mathf.CeilToInt(remainSeconds));
        if (whole != lastShownSecond)
        {
            lastShownSecond = whole;
            if (tickEvent != null)
            {
                tickEvent(FormatTime(whole / 3600, whole % 3600 / 60, whole % 60));
            }
        }
        // Counting stops before the callback runs, so the timeout fires once, and a callback that
        // calls a start method begins a new countdown.
        if (remainSeconds <= 0f)
        {
            isCounting = false;
            if (timeOutEvent != null)
            {
                timeOutEvent();
            }
        }
    }
}
