/*
 * Chat sender identity carried as one sender string. SenderID serializes the id, nickname and
 * Facebook id to JSON, writing nulls as empty strings, and Parse turns such a string back into a
 * user.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class ChatUserData
{
    public string id;
    public string Nickname;
    public string fbId;

    public ChatUserData() { }

    public ChatUserData(string id, string nickname)
    {
        this.id = id;
        this.Nickname = nickname;
    }

    /// <summary>
    /// Kept out of Newtonsoft serialization so the derived string is not written as a field.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public string SenderID
    {
        get
        {
            return JsonWriter.Serialize(new Dictionary<string, string>
            {
                { "id", id ?? string.Empty },
                { "Nickname", Nickname ?? string.Empty },
                { "fbId", fbId ?? string.Empty }
            });
        }
    }

    public static ChatUserData Parse(string sender)
    {
        if (string.IsNullOrEmpty(sender))
        {
            return new ChatUserData(string.Empty, string.Empty);
        }
        if (sender.TrimStart().StartsWith("{"))
        {
            try
            {
                ChatUserData user = JsonReader.Deserialize<ChatUserData>(sender);
                if (user != null)
                {
                    return user;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("ChatUserData.Parse: " + e.Message);
            }
        }
        // Plain strings, and JSON that fails to parse or yields null, fall back to a user whose id
        // and nickname are both the raw sender text.
        return new ChatUserData(sender, sender);
    }

    public bool IsSameUser(ChatUserData other)
    {
        return other != null && string.Equals(id, other.id);
    }

    public bool IsHaveAvatar()
    {
        return !string.IsNullOrEmpty(fbId);
    }
}
