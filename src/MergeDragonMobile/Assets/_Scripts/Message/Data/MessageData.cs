/*
 * Holds a chat message payload written to and read from JSON with JsonFx; the public fields form
 * the JSON.
 */
using System;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MessageData
{
    public MessageCmd cmd;
    public string msg;
    public string fbId;
    public string time;
    public MessageData() { }
    public MessageData(MessageCmd cmd, string content)
    {
        this.cmd = cmd;
        this.msg = content;
        // Stores 12-hour local time with AM/PM, e.g. 03:07:09 PM; fbId is left null here.
        this.time = string.Format("{0:hh:mm:ss tt}", DateTime.Now);
    }
    public static MessageData Parse(string message)
    {
        return JsonReader.Deserialize<MessageData>(message);
    }
    public string ToMessage()
    {
        return JsonWriter.Serialize(this);
    }
}
