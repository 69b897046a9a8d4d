/*
 * Describes a bet room offer: stake, currency, level and combat, plus a room code and creation
 * time, converted to and from JSON with JsonFx.
 */
using System;
using JsonFx.Json;
using UnityEngine;

public class PWMData
{
    public int bet;
    public BetType betType;
    public int combat;
    public int level;
    public string roomCode;
    public string time;
    /// <summary>
    /// Leaves every field at its default; Parse fills them from JSON.
    /// </summary>
    public PWMData() { }
    public PWMData(int bet, BetType betType, int level, int combat)
    {
        this.bet = bet;
        this.betType = betType;
        this.level = level;
        this.combat = combat;
        //generate roomCode
        this.roomCode = StringUtils.RandomStringNumber(5);
        // Uses the same 12-hour format as MessageData, e.g. 09:15:00 AM.
        this.time = string.Format("{0:hh:mm:ss tt}", DateTime.Now);
    }
    public static PWMData Parse(string json)
    {
        return JsonReader.Deserialize<PWMData>(json);
    }
    public string ToJson()
    {
        string str = JsonWriter.Serialize(this);
        return str;
    }
}
