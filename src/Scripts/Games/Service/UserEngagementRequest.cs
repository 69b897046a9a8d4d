/*
 * Payload for the user-engagement event, tagged USER_ENGAGEMENT by the base constructor; it adds
 * an integer engageId to the shared fields.
 */
using UnityEngine;
using System;

[Serializable]
public class UserEngagementRequest: ARBaseRequest
{
    public UserEngagementRequest() : base(ARRequestType.USER_ENGAGEMENT)
    {
        
    }

    public string id { get; set; }

    public string os { get; set; }

    public string country { get; set; }

    public string campaign { get; set; }

    public int engageId { get; set; }

    public long delayMs { get; set; }
}
