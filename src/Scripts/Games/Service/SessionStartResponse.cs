using UnityEngine;
using System;
using ABIPlugins.Utils;

[Serializable]
public class SessionStartResponse: ARBaseResponse
{
    public SessionStartResponse()
    {
        
    }
}
