/*
 * Collects the player's saved progress into one serializable object and turns it into JSON.
 * getdata reads every field, either straight from Unity PlayerPrefs or through DecodeData.Get with
 * a fallback value, and also pushes the music value into Context. GetJson serializes the object as
 * it is, so getdata must run first or the JSON holds only defaults.
 */
using System;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;
[Serializable]
public class gamstate
{

   public int WinMulti { get; set; }
   public string NameUser { get; set; }
   public string currentID { get; set; }
   public int CombatPower { get; set; }
   public int HighWave { get; set; }
   public int Level { get; set; }
   public int LimitPower3 { get; set; }
   public int LimitPower4 { get; set; }
   public int LimitPower5 { get; set; }
   public int LimitPower6 { get; set; }
   public int LimitPower7 { get; set; }
   public int LimitPower8 { get; set; }
   public int LimitPower9 { get; set; }
   public int LimitPower10 { get; set; }
   public int LoseMulti { get; set; }
   public int Music { get; set; }
   public int PowerUpShip3 { get; set; }
   public int PowerUpShip4 { get; set; }
   public int PowerUpShip5 { get; set; }
   public int PowerUpShip6 { get; set; }
   public int PowerUpShip7 { get; set; }
   public int PowerUpShip8 { get; set; }
   public int PowerUpShip9 { get; set; }
   public int PowerUpShip10 { get; set; }
   public int SpaceShip4 { get; set; }
   public int SpaceShip5 { get; set; }
   public int SpaceShip6 { get; set; }
   public int SpaceShip7 { get; set; }
   public int SpaceShip8 { get; set; }
   public int SpaceShip9 { get; set; }
   public int SpaceShip10 { get; set; }



   /// <summary>
   /// Leaves every property at its default (0 for numbers, null for strings) until getdata fills
   /// them.
   /// </summary>
   public gamstate()
    {
       
    }

   public void getdata()
   {
      // The string reads pass explicit fallbacks, so a missing key yields those fallbacks rather
      // than null.
      NameUser = PlayerPrefs.GetString("NameUser", "NoName");
      currentID = PlayerPrefs.GetString("currentID", "empty");
      // PlayerPrefs.GetInt without a default returns 0 when the key is missing, so a fresh install
      // reads 0 here and in LoseMulti, Music and WinMulti.
      CombatPower = PlayerPrefs.GetInt("CombatPower");
      Level = DecodeData.Get(GAMESTATE.LEVEL, 1);
      LoseMulti = PlayerPrefs.GetInt("LoseMulti");
      Music = PlayerPrefs.GetInt("Music");
      // Side effect: loading the snapshot also overwrites the shared music setting in Context.
      Context.musicSetting = Music;
      // Ship slots 4 to 10 are read, and each defaults to 0 when DecodeData.Get has no stored
      // value.
      SpaceShip4 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(4), 0);
      SpaceShip5 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(5), 0);
      SpaceShip6 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(6), 0);
      SpaceShip7 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(7), 0);
      SpaceShip8 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(8), 0);
      SpaceShip9 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0);
      SpaceShip10 = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(10), 0);
      WinMulti = PlayerPrefs.GetInt("WinMulti");
      // Keys are built from GAMESTATE.LIMIT_POWER and the ship number, covering slots 3 to 10.
      LimitPower3 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 3, 0);
      LimitPower4 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 4, 0);
      LimitPower5 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 5, 0);
      LimitPower6 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 6, 0);
      LimitPower7 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 7, 0);
      LimitPower8 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 8, 0);
      LimitPower9 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 9, 0);
      LimitPower10 = DecodeData.Get(GAMESTATE.LIMIT_POWER + 10, 0);
      PowerUpShip3 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 3, 0);
      PowerUpShip4 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 4, 0);
      PowerUpShip5 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 5, 0);
      PowerUpShip6 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 6, 0);
      PowerUpShip7 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 7, 0);
      PowerUpShip8 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 8, 0);
      PowerUpShip9 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 9, 0);
      PowerUpShip10 = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 10, 0);

   }
   
   public string GetJson()
   {
      // Newtonsoft writes public properties under their property names, so renaming a property
      // changes the JSON keys.
      return Newtonsoft.Json.JsonConvert.SerializeObject(this);
   }
   
}
