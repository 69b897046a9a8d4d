using UnityEngine;
using System;
using ABIPlugins.Utils;

[Serializable]
public class FirstOpenResponse: ARBaseResponse
{
    public FirstOpenResponse()
    {
        
    }
}
