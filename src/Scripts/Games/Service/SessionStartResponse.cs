/*
 * Response for the session-start request; adds nothing to the base response.
 */
using UnityEngine;
using System;

[Serializable]
public class SessionStartResponse: ARBaseResponse
{
    public SessionStartResponse()
    {
        
    }
}
