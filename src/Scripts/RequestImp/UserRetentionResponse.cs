/*
 * Reply to a user-retention report, holding only the inherited status.
 */
using UnityEngine;

public class UserRetentionResponse : ARBaseResponse
{
    public UserRetentionResponse(){}

    
}
