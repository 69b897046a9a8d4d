/*
 * Applies a gift award made of three JSON strings. Handle parses them into Set1, Set2 and Set3.
 * HandleSet1 lists each nonzero reward of Set1 as an id and amount in the static ID_Set1, and at
 * once writes the level, VIP, drone and event-coin rewards. HandleSet2 and HandleSet3 keep their
 * Data values in statics. HandleSet1Final later grants the listed rewards from the static set1,
 * then resets set1 and ID_Set1, so Handle must run before it.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
[Serializable]
public class HandleAward : Singleton<HandleAward>
{
    /// <summary>
    /// Hold the Data values of the last Set2 and Set3 handled.
    /// </summary>
    public static int ID_Set2, ID_Set3;
    /// <summary>
    /// Reward entries built by HandleSet1. They build up across calls until HandleSet1Final clears
    /// them, so handling two awards in a row lists both.
    /// </summary>
    public static List<Infor1> ID_Set1 = new List<Infor1>();
    /// <summary>
    /// The last parsed Set1, kept so HandleSet1Final can grant its rewards after Handle returns.
    /// </summary>
    public static Set1 set1 = new Set1();
    public static string Tit;
    public void OK_Start()
    {
        Debug.Log("++===1" + GAMESTATE.award.Set1);
        Handle(GAMESTATE.award);
    }
    public void Handle(Award _Award)
    {
        // set1 is stored in the static field before HandleSet1 runs, so HandleSet1Final later sees
        // the same data; Set2 and Set3 stay local.
        set1 = JsonUtility.FromJson<Set1>(_Award.Set1);
        Debug.Log("++===2" + set1);
        HandleSet1(set1);
        Set2 Set2 = JsonUtility.FromJson<Set2>(_Award.Set2);
        Debug.Log("++===3" + Set2);
        HandleSet2(Set2);
        Set3 Set3 = JsonUtility.FromJson<Set3>(_Award.Set3);
        Debug.Log("++===4" + Set3);
        HandleSet3(Set3);
        Tit = _Award.Tit;
    }
    public void HandleSet1(Set1 _Set1)
    {
        // Each nonzero field from coin to epicChest adds one entry, with a fixed id from 1 to 20
        // in field order. For coin 500 and Heart 3, the list holds (1, 500) then (5, 3). Nothing
        // is granted here; HandleSet1Final grants these.
        if (_Set1.coin != 0)
        {
            Infor1 info = new Infor1();
            info.id = 1;
            info.data = _Set1.coin;
            ID_Set1.Add(info);
            
        }
        if (_Set1.B != 0)
        {
            Infor1 info = new Infor1();
            info.id = 2;
            info.data = _Set1.B;
            ID_Set1.Add(info);
        }
        if (_Set1.DanB != 0)
        {
            Infor1 info = new Infor1();
            info.id = 3;
            info.data = _Set1.DanB;
            ID_Set1.Add(info);
        }
        if (_Set1.DanP != 0)
        {
            Infor1 info = new Infor1();
            info.id = 4;
            info.data = _Set1.DanP;
            ID_Set1.Add(info);
        }
        if (_Set1.Heart != 0)
        {
            Infor1 info = new Infor1();
            info.id = 5;
            info.data = _Set1.Heart;
            ID_Set1.Add(info);
        }
        if (_Set1.Bomb != 0)
        {
            Infor1 info = new Infor1();
            info.id = 6;
            info.data = _Set1.Bomb;
            ID_Set1.Add(info);
        }
        if (_Set1.Shield != 0)
        {
            Infor1 info = new Infor1();
            info.id = 7;
            info.data = _Set1.Shield;
            ID_Set1.Add(info);
        }
        if (_Set1.SungDo != 0)
        {
            Infor1 info = new Infor1();
            info.id = 8;
            info.data = _Set1.SungDo;
            ID_Set1.Add(info);
           
        }
        if (_Set1.SungXanh != 0)
        {
            Infor1 info = new Infor1();
            info.id = 9;
            info.data = _Set1.SungXanh;
            ID_Set1.Add(info);
        }
        if (_Set1.SungVang != 0)
        {
            Infor1 info = new Infor1();
            info.id = 10;
            info.data = _Set1.SungVang;
            ID_Set1.Add(info);
        }
        if (_Set1.SungDuoi != 0)
        {
            Infor1 info = new Infor1();
            info.id = 11;
            info.data = _Set1.SungDuoi;
            ID_Set1.Add(info);
        }
        if (_Set1.SungLaser != 0)
        {
            Infor1 info = new Infor1();
            info.id = 12;
            info.data = _Set1.SungLaser;
            ID_Set1.Add(info);
        }
        if (_Set1.SungLan != 0)
        {
            Infor1 info = new Infor1();
            info.id = 13;
            info.data = _Set1.SungLan;
            ID_Set1.Add(info);
        }
        if (_Set1.SungXuyen != 0)
        {
            Infor1 info = new Infor1();
            info.id = 14;
            info.data = _Set1.SungXuyen;
            ID_Set1.Add(info);
        }
        if (_Set1.SungHaiTac != 0)
        {
            Infor1 info = new Infor1();
            info.id = 15;
            info.data = _Set1.SungHaiTac;
            ID_Set1.Add(info);
        }
        if (_Set1.SungHuyDiet != 0)
        {
            Infor1 info = new Infor1();
            info.id = 16;
            info.data = _Set1.SungHuyDiet;
            ID_Set1.Add(info);
        }
        if (_Set1.Sung10 != 0)
        {
            Infor1 info = new Infor1();
            info.id = 17;
            info.data = _Set1.Sung10;
            ID_Set1.Add(info);
        }
        if (_Set1.pice != 0)
        {
            Infor1 info = new Infor1();
            info.id = 18;
            info.data = _Set1.pice;
            ID_Set1.Add(info);
        }
        if (_Set1.normalChest != 0)
        {
            Infor1 info = new Infor1();
            info.id = 19;
            info.data = _Set1.normalChest;
            ID_Set1.Add(info);

        }
        if (_Set1.epicChest != 0)
        {
            Infor1 info = new Infor1();
            info.id = 20;
            info.data = _Set1.epicChest;
            ID_Set1.Add(info);
        }
        // Level, VIP, drones and eventCoin are written immediately and add no ID_Set1 entry.
        if (_Set1.level != 0)
        {
            // Writes the level to the plain Level pref and to LEVEL and LEVEL_BOSS, then sets
            // PASS_CAMPAIGN to 3 for every level from 1 up to it; level 5 writes PASS_CAMPAIGN1
            // through PASS_CAMPAIGN5.
            int level = _Set1.level;
            PlayerPrefs.SetInt("Level", level);
            DecodeData.Set(GAMESTATE.LEVEL, level);
            DecodeData.Set(GAMESTATE.LEVEL_BOSS, level);
            for (int i = 1; i <= level; i++)
            {
                DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + i, 3);
            }
        }
        // This block runs only when VipPoint is nonzero, and it then writes Vip as well, so a Vip
        // value paired with VipPoint 0 is ignored.
        if (_Set1.VipPoint != 0)
        {
            PlayerPrefs.SetInt("Vip", _Set1.Vip);
            PlayerPrefs.SetInt("PointVip", _Set1.VipPoint);
            DecodeData.Set(GAMESTATE.VIP, _Set1.Vip);
            DecodeData.Set(GAMESTATE.VIP_POINT, _Set1.VipPoint);
        }
        // Each nonzero drone field sets MINI_SHIP plus its number to 1; the field's own value is
        // not stored.
        if (_Set1.Drone1 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "1", 1);
        }
        if (_Set1.Drone2 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "2", 1);
        }
        if (_Set1.Drone3 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "3", 1);
        }
        if (_Set1.Drone4 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "4", 1);
        }
        if (_Set1.Drone5 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "5", 1);
        }
        if (_Set1.Drone6 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "6", 1);
        }
        if (_Set1.Drone7 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "7", 1);
        }
        if (_Set1.Drone8 != 0)
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + "8", 1);
        }
        if (_Set1.eventCoin != 0)
        {
            // eventCoin is added to the current event balance rather than replacing it: a balance
            // of 200 with eventCoin 50 becomes 250.
            DecodeData.Set("coin" + GAMESTATE.nameEvent, DecodeData.Get("coin" + GAMESTATE.nameEvent, 0) + _Set1.eventCoin);
        }
    }
   

    public void HandleSet2(Set2 _Set2)
    {
        // Stores Data in ID_Set2; every case of the switch is empty, so no value has any further
        // effect here.
        int ID = _Set2.Data;
        ID_Set2 = ID;
        switch (ID)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
             case 16:
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                break;
            case 20:
                break;
            case 21:
                break;
            case 22:
                break;
            case 23:
                break;
            case 24:
                break;
            case 25:
                break;
            case 0:
                break;
        }
    }

    public void HandleSet3(Set3 _Set3)
    {
        // Stores Data in ID_Set3; as in HandleSet2, every case of the switch is empty.
        int ID = _Set3.Data;
        ID_Set3 = ID;
        switch (ID)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 0:
                break;
        }
    }

    /// <summary>
    /// Grants the rewards of the static set1, so Handle must have run first. Coin goes to gold and
    /// DanB to crystals. B, DanP, Heart, Bomb and Shield are added to their ItemManager counts, and
    /// each count is refreshed after adding.
    /// </summary>
    public void HandleSet1Final()
    {
        if (set1.coin != 0)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(set1.coin, CollectGold.GilfCode);
        }
        if (set1.B != 0)
        {
            ItemManager.numPower += set1.B;
            Singleton<ItemManager>.Instance.UpdateNumPower(false);
        }
        if (set1.DanB != 0)
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(set1.DanB, CollectCrystal.GiftCode);
        }
        if (set1.DanP != 0)
        {
            ItemManager.numSuper += set1.DanP;
            Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        }

        if (set1.Heart != 0)
        {
            ItemManager.numLife += set1.Heart;
            Singleton<ItemManager>.Instance.UpdateNumLife(false);
        }
        if (set1.Bomb != 0)
        {
            ItemManager.numBoom += set1.Bomb;
            Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        }
        if (set1.Shield != 0)
        {
            ItemManager.numShield += set1.Shield;
            Singleton<ItemManager>.Instance.UpdateNumShield(false);
        }
       
        // Each nonzero weapon field from SungDo to Sung10 sets to 1 the prefs key that
        // UpgradeWP.GetSpaceShipPrefsNew returns for 1 to 10 in field order; the amount itself is
        // not used.
        if (set1.SungDo != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(1), 1);
        }
        if (set1.SungXanh != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(2), 1);
        }
        if (set1.SungVang != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(3), 1);
        }
        if (set1.SungDuoi != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(4), 1);
        }
        if (set1.SungLaser != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(5), 1);
        }
        if (set1.SungLan != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(6), 1);
        }
        if (set1.SungXuyen != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(7), 1);
        }
        if (set1.SungHaiTac != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
        }
        if (set1.SungHuyDiet != 0)
        {

            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(9), 1);
        }
        if (set1.Sung10 != 0)
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(10), 1);
        }
        if (set1.pice != 0)
        {
            Singleton<ItemManager>.Instance.AddPiece(set1.pice);
        }
        if (set1.normalChest != 0)
        {
            Singleton<ItemManager>.Instance.AddNormalChest(set1.normalChest);
        }
        if (set1.epicChest != 0)
        {
            Singleton<ItemManager>.Instance.AddEpicChest(set1.epicChest);
        }
        // Replaces set1 and empties ID_Set1 so a later call does not grant the same award again
        // from these statics.
        set1 = new Set1();
        ID_Set1.Clear();
    }
}
