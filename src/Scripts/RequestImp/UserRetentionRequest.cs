/*
 * Payload for a user-retention report, with its type fixed to USER_RETENTION by the constructor.
 */
using UnityEngine;

public class UserRetentionRequest : ARBaseRequest
{
    public UserRetentionRequest() : base(ARRequestType.USER_RETENTION){}

    public string id { get; set; }
    public string os { get; set; }
    public string country { get; set; }
    public string campaign { get; set; }
   
}
