using UnityEngine;
using System;
using ABIPlugins.Utils;

[Serializable]
public class UserEngagementResponse: ARBaseResponse
{
    public UserEngagementResponse()
    {
        
    }
}
