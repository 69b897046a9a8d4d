/*
 * Reads and writes a ClanAid as JSON with JsonFx, with Parse returning this subclass.
 */
using JsonFx.Json;
using UnityEngine;
using Clan;

public class ClanAidData : ClanAid
{
    public static ClanAidData Parse(string json)
    {
        return JsonReader.Deserialize<ClanAidData>(json);
    }
    public string ToJson()
    {
        string str = JsonWriter.Serialize(this);
        return str;
    }
}
