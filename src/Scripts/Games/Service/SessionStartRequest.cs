/*
 * Payload for the session-start event, tagged SESSION_START by the base constructor; its fields
 * mirror the first-open request.
 */
using UnityEngine;
using System;

[Serializable]
public class SessionStartRequest: ARBaseRequest
{
    public SessionStartRequest() : base(ARRequestType.SESSION_START)
    {
        
    }

    public string id { get; set; }

    public string os { get; set; }

    public string country { get; set; }

    public string campaign { get; set; }

    public long delayMs { get; set; }
}
