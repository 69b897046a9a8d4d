/*
 * Payload for a user-activity report. The constructor fixes the request type to USER_ACTIVITY, and
 * the base behaviour serializes these properties.
 */
using UnityEngine;

public class UserActivityRequest : ARBaseRequest
{
    public UserActivityRequest() : base(ARRequestType.USER_ACTIVITY){}

    public string id { get; set; }
    public string os { get; set; }
    public string country { get; set; }
    public string network { get; set; }
    public int custom { get; set; }
    public ActivityType actType { get; set; }
    public float amount { get; set; }
}
