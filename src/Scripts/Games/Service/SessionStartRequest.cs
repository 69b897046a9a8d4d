using UnityEngine;
using System;
using ABIPlugins.Utils;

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
