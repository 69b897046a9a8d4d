/*
 * Reply to a user-activity report, carrying only the inherited status.
 */
using UnityEngine;

public class UserActivityResponse : ARBaseResponse
{
    public UserActivityResponse() {}
}
