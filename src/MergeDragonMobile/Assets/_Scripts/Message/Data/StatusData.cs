/*
 * Pairs a chat user, parsed from the sender string, with a numeric presence status and an optional
 * message, and turns the status into display text.
 */
using UnityEngine;

public class StatusData
{
    public ChatUserData user;
    public int status;
    public bool gotMessage;
    public object message;
    public StatusData(string sender, int status, bool gotMessage = false, object message = null)
    {
        user = ChatUserData.Parse(sender);
        this.status = status;
        this.gotMessage = gotMessage;
        this.message = message;
    }

    public string GetReadableStatus()
    {
        // Codes 1 to 6 map to named states; 0, negatives and anything above 6 all read as Offline.
        switch (status)
        {
            case 1:
                return "Invisible";
            case 2:
                return "Online";
            case 3:
                return "Away";
            case 4:
                return "Do not disturb";
            case 5:
                return "Looking For Game/Group";
            case 6:
                return "Playing";
            default:
                return "Offline";
        }

    }
}
