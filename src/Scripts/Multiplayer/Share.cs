/*
 * Saves the given text in lastSharedText and logs it; no screenshot is taken.
 */
using UnityEngine;

public class Share : Singleton<Share>
{
    public string lastSharedText;

    public void ShareScreenshotWithText(string text)
    {
        lastSharedText = text;
        Debug.Log("Share (screenshot with text): " + text);
    }
}
