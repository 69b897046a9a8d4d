using UnityEngine;
using System;
using ABIPlugins.Utils;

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
