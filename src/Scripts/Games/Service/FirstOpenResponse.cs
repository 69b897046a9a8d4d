/*
 * Response for the first-open request; adds nothing to the base response.
 */
using UnityEngine;
using System;

[Serializable]
public class FirstOpenResponse: ARBaseResponse
{
    public FirstOpenResponse()
    {
        
    }
}
