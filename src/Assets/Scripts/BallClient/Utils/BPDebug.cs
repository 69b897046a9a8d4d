using UnityEngine;

/// <summary>
/// Writes a message to the Unity log unless the enable flag is false.
/// </summary>
public static class BPDebug
{
    public static void LogMessage(string message, bool enable = true)
    {
        if (enable)
        {
            Debug.Log(message);
        }
    }
}
