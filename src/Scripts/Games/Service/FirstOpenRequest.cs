/*
 * Payload for the first-open event; the base constructor tags it with the FIRST_OPEN request type.
 */
using UnityEngine;
using System;

[Serializable]
public class FirstOpenRequest: ARBaseRequest
{
    public FirstOpenRequest() : base(ARRequestType.FIRST_OPEN)
    {
        
    }

    public string id { get; set; }

    public string os { get; set; }

    public string country { get; set; }

    public string campaign { get; set; }

    public long delayMs { get; set; }
}
