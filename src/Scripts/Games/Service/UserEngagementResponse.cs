/*
 * Response for the user-engagement request; adds nothing to the base response.
 */
using UnityEngine;
using System;

[Serializable]
public class UserEngagementResponse: ARBaseResponse
{
    public UserEngagementResponse()
    {
        
    }
}
