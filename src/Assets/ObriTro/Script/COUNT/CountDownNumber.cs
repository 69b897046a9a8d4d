/*
 * Counts a number down once per tick of real time and passes each value to a callback. StartCount
 * sets the interval, the starting count and the callback. Update fires whenever at least tick
 * seconds of Time.realtimeSinceStartup have passed since the last firing, so Time.timeScale does
 * not affect it. Pause, resume and stop only change isStarted, so resuming continues from the
 * remaining count.
 */
using UnityEngine;

public class CountDownNumber : MonoBehaviour
{
    private float tick;
    /// <summary>
    /// Real time of the last firing. StartCount does not reset it, so the first call comes as soon
    /// as tick seconds have passed since any earlier firing, or since startup for a new instance.
    /// </summary>
    private float lastTimeTick;
    private bool isStarted;
    private int seconds;
    public CountDownEvent callbackEvent;
    public CountDownNumber()
    {
        // Default constructor
    }

    /// <summary>
    /// Creates its own GameObject to hold the counter; with dontDestroy the object survives scene
    /// loads.
    /// </summary>
    public static CountDownNumber CreateClockInstance(bool dontDestroy)
    {
        GameObject obj = new GameObject("[CountDownNumber]");
        if (dontDestroy)
            DontDestroyOnLoad(obj);
        return obj.AddComponent<CountDownNumber>();
    }

    public void StartCount(float tick, int seconds, CountDownEvent callback)
    {
        this.tick = tick;
        this.callbackEvent = callback;
        this.seconds = seconds;
        isStarted = true;
    }

    void Update()
    {
        if (!isStarted)
            return;
        if (isStarted && (Time.realtimeSinceStartup - lastTimeTick) >= tick)
        {
            lastTimeTick = Time.realtimeSinceStartup;
            // The callback gets the value before the decrement, and counting stops after 0 is
            // reported. StartCount(1, 3, cb) calls cb with 3, 2, 1 and 0, about one second apart,
            // then stops.
            if (callbackEvent != null)
                callbackEvent.Invoke(seconds);
            seconds -= 1;
            if (seconds <= -1)
            {
                isStarted = false;
            }
        }
    }

    public void PauseCount()
    {
        isStarted = false;
    }

    /// <summary>
    /// Does not restart the interval, so if more than tick seconds passed while paused, the next
    /// Update fires at once.
    /// </summary>
    public void ResumeCount()
    {
        isStarted = true;
    }

    public bool IsCounting
    {
        get
        {
            return isStarted;
        }
    }

    public void StopCount()
    {
        isStarted = false;
    }
}
