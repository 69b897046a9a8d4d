/*
 * Edits one player's saved game data on the backend from a UI form. A change-data click validates
 * the form and resolves an account id, either taken straight from the Facebook id field or found
 * by linking the device id. It then loads the versioned save, overwrites only the fields the form
 * fills, serializes it and saves it back with the version the load returned. Each step runs from
 * the previous step's callback, and isProgressing blocks a second run until a failure path or the
 * final save callback clears it. Status messages build up in one text panel, and the other
 * handlers page through the form and toggle fields.
 */
using BraroTo.Data;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MGDataTool : MonoBehaviour
{
    public GameObject[] pages;
    public GameObject nextButton;
    public GameObject prevButton;
    public GameObject statusObj;
    public Text status;
    public InputField ifDeviceID;
    public InputField ifFacebooID;
    public Dropdown dAccountType;
    public InputField ifGold;
    public InputField ifCrystal;
    public InputField ifLevelUnlock;
    public InputField ifStarHard;
    public InputField ifStarCrazy;
    public InputField ifGunUnlocks;
    public InputField ifDrones;
    public InputField ifVIP;
    public InputField ifSkin;

    public Dropdown CardTimeSuper;
    public Dropdown CardDamage;
    public Dropdown CardPower;
    public Dropdown CardSlowBullet;
    public Dropdown CardSlowEnemy;
    public Dropdown CardSheildTime;
    public Dropdown CardBombDamage;
    public Dropdown CardDroneTime;
    public Dropdown CardQuestDrop;
    public Dropdown CardLuckyShip;

    /// <summary>
    /// Status log that builds up over a run; it is cleared at the start of each change-data run, so
    /// the panel shows only that run.
    /// </summary>
    string allMsg = string.Empty;

    string accountId;
    /// <summary>
    /// Index of the visible form page; it starts at 0 and the paging handlers clamp it to
    /// 0..pages.Length-1.
    /// </summary>
    int pageIndex;

    DeviceType deviceType;
    /// <summary>
    /// Set in GetAccountID and reused when saving, because the load callback does not carry it.
    /// </summary>
    AccountType accountType;

    LinkDeviceToSocialBehaviour mLinkDeviceToSocialBehaviour;
    SaveGameVersionedBehaviour mSaveGameVersionedBehaviour;
    LoadGameVersionedBehaviour mLoadGameVersionedBehaviour;
    /// <summary>
    /// Blocks overlapping runs; it is set after validation passes and cleared on each failure path
    /// and in OnUpdateDataComplete.
    /// </summary>
    bool isProgressing;
    /// <summary>
    /// Adds the three backend behaviours to this object so later steps can call them; they must
    /// exist before any click handler runs.
    /// </summary>
    private void Awake()
    {
        mLinkDeviceToSocialBehaviour = gameObject.AddComponent<LinkDeviceToSocialBehaviour>();
        mSaveGameVersionedBehaviour = gameObject.AddComponent<SaveGameVersionedBehaviour>();
        mLoadGameVersionedBehaviour = gameObject.AddComponent<LoadGameVersionedBehaviour>();

    }
    /// <summary>
    /// Wiping PlayerPrefs first matters because UpdateNewData reads its values back from
    /// PlayerPrefs, and the prefs snapshot is the base when the account has no save, so leftovers
    /// from an earlier run would leak into the upload.
    /// </summary>
    public void OnClickChangeData()
    {
        PlayerPrefs.DeleteAll();
        allMsg = string.Empty;
        if (string.IsNullOrEmpty(ifFacebooID.text) && string.IsNullOrEmpty(ifDeviceID.text))
        {
            UpdateStutus("DeviceID không được để trống");
            return;
        }
        // Dropdown index 0 means no choice. Indices 1 to 3 map to Facebook, Google and GameCenter
        // below, and any higher index leaves AccountType.None.
        if(dAccountType.value == 0)
        {
            UpdateStutus("Chưa chọn AccountType");
            return;
            
        }
        if (!CheckValideData())
        {
            return;
        }
            
        // The busy check comes after validation, so invalid input still reports its errors while a
        // run is in progress.
        if (isProgressing)
        {
            return;
        }
        isProgressing = true;
        AccountType type = AccountType.None;
        if(dAccountType.value == 1)
        {
            type = AccountType.Facebook;
        }
        else if(dAccountType.value == 2)
        {
            type = AccountType.Google;
        }else if(dAccountType.value == 3)
        {
            type = AccountType.GameCenter;
        }
        StartProgess(ifDeviceID.text, type);
    }

    /// <summary>
    /// Checks only fields that were filled in; empty fields pass and are later left unchanged.
    /// Non-numeric text makes int.Parse throw instead of returning false.
    /// </summary>
    private bool CheckValideData()
    {
        if (!string.IsNullOrEmpty(ifLevelUnlock.text))
        {
            if(int.Parse(ifLevelUnlock.text) > SyncDataUtil.MAX_LEVEL)
            {
                UpdateStutus("Level Unlock bị vượt quá level max");
                return false;
            } 
        }
         if (!string.IsNullOrEmpty(ifStarHard.text))
        {
            if(int.Parse(ifStarHard.text) > SyncDataUtil.MAX_LEVEL)
            {
                UpdateStutus("Level Stars Hard bị vượt quá level max");
                return false;
            } 
        }
         if (!string.IsNullOrEmpty(ifStarCrazy.text))
        {
            if(int.Parse(ifStarCrazy.text) > SyncDataUtil.MAX_LEVEL)
            {
                UpdateStutus("Level Stars Crazy bị vượt quá level max");
                return false;
            } 
        }
        // VIP must be 1 to 12 because UpdateNewData uses it as a 1-based index into a 12-entry
        // point table.
        if (!string.IsNullOrEmpty(ifVIP.text))
        {
            int vip = int.Parse(ifVIP.text);
            if(vip > 12 || vip < 1)
            {
                UpdateStutus("VIP nhập sai");
                return false;
            } 
        }
        // Ship tiers are comma-separated with spaces removed, so "1, 3,10" becomes 1, 3 and 10.
        // Each must be 1 to 10, matching the ten slots UpdateNewData walks.
        if (!string.IsNullOrEmpty(ifGunUnlocks.text))
        {
            string[] listStrUnlockS = ifGunUnlocks.text.Replace(" ", string.Empty).Split(',');
            int[] listNeedUnlocks = new int[listStrUnlockS.Length];
            for (int i = 0; i < listStrUnlockS.Length; i++)
            {
                listNeedUnlocks[i] = int.Parse(listStrUnlockS[i]);
            }
            for (int i = 0; i < listNeedUnlocks.Length; i++)
            {
                if(listNeedUnlocks[i] > 10 || listNeedUnlocks[i] < 1)
                {
                    UpdateStutus("SpaceShip Unlock không vượt quá khoảng 1-> 10. Giá trị sai : " + listNeedUnlocks[i]);
                    return false;
                } 
            }
        }
         if(!string.IsNullOrEmpty(ifSkin.text))
        {
            string[] listStrSkins = ifSkin.text.Replace(" ", string.Empty).Split(',');
            int[] listSkin = new int[listStrSkins.Length];
            for (int i = 0; i < listStrSkins.Length; i++)
            {
                listSkin[i] = int.Parse(listStrSkins[i]);
            }
            // Valid skin codes are a ship number from 1 to 10 followed by a variant from 1 to 3,
            // the same pairs UpdateNewData enumerates.
            int[] SkinAvalidble = { 11, 12, 13, 21, 22, 23, 31, 32, 33, 41, 42, 43, 51, 52, 53, 61, 62, 63, 71, 72, 73, 81, 82, 83, 91, 92, 93, 101, 102, 103 };
            for (int i = 0; i < listSkin.Length; i++)
            {
                bool find = false;
                for (int j = 0; j < SkinAvalidble.Length; j++)
                {
                    if (listSkin[i] == SkinAvalidble[j])
                    {
                        find = true;
                    }
                }
                if (!find)
                {
                    UpdateStutus("Skin sai : " + listSkin[i]);
                    return false;
                }
            }
            
        }
        return true;
    }
    /// <summary>
    /// Applies each filled field onto data. Each value goes through DecodeData.Set under its
    /// GAMESTATE key, then the string found in PlayerPrefs under that key is copied into the
    /// matching DC field. Empty fields and dropdowns at index 0 keep whatever data already held.
    /// </summary>
    private void UpdateNewData(ref SyncData data)
    {
        Debug.LogError("Change new data");
        UpdateStutus("Change new data");
        if (!string.IsNullOrEmpty(ifGold.text))
        {
            DecodeData.Set(GAMESTATE.GOLD, int.Parse(ifGold.text));
            data.goldDC = PlayerPrefs.GetString(GAMESTATE.GOLD);
        }
        if (!string.IsNullOrEmpty(ifCrystal.text))
        {
            DecodeData.Set(GAMESTATE.CRYSTAl, int.Parse(ifCrystal.text));
            data.CrystalDC = PlayerPrefs.GetString(GAMESTATE.CRYSTAl);
        }
        if (!string.IsNullOrEmpty(ifVIP.text))
        {
            int vipIndex = int.Parse(ifVIP.text);
            // VIP points by level: VIP 3 reads index 2 and stores 5 points alongside VIP 3.
            int[] listVIPPoint = new int[] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 1500, 2000 };
            int vipPoint = listVIPPoint[vipIndex-1];
            DecodeData.Set(GAMESTATE.VIP_POINT, vipPoint);
            data.vipPointDC = PlayerPrefs.GetString(GAMESTATE.VIP_POINT);

            DecodeData.Set(GAMESTATE.VIP, vipIndex);
            data.vipDC = PlayerPrefs.GetString(GAMESTATE.VIP);
        }
        if (!string.IsNullOrEmpty(ifLevelUnlock.text))
        {
            DecodeData.Set(GAMESTATE.LEVEL, int.Parse(ifLevelUnlock.text));
            data.LevelDC = PlayerPrefs.GetString(GAMESTATE.LEVEL);
        }
        // Marks campaigns 1..N with value 2 and fills PassCampaignDC[0..N-1]; N = 3 writes the
        // keys for campaigns 1, 2 and 3.
        if (!string.IsNullOrEmpty(ifStarHard.text))
        {
            int campainNumber = int.Parse(ifStarHard.text);
            for (int i = 1; i <= campainNumber; i++)
            {
                DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + i, 2);
                data.PassCampaignDC[i-1] = PlayerPrefs.GetString(GAMESTATE.PASS_CAMPAIGN + i);
            }
        }
        // Runs after the hard-star loop and writes the same keys with 3, so for campaigns covered
        // by both fields the crazy value wins.
        if (!string.IsNullOrEmpty(ifStarCrazy.text))
        {
            int campainNumber = int.Parse(ifStarCrazy.text);
            for (int i = 1; i <= campainNumber; i++)
            {
                DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + i, 3);
                data.PassCampaignDC[i-1] = PlayerPrefs.GetString(GAMESTATE.PASS_CAMPAIGN + i);
            }
        }
        if(!string.IsNullOrEmpty(ifGunUnlocks.text))
        {
            string[] listStrUnlockS = ifGunUnlocks.text.Replace(" ",string.Empty).Split(',');
            int[] listNeedUnlocks = new int[listStrUnlockS.Length];
            for (int i = 0; i < listStrUnlockS.Length; i++)
            {
                listNeedUnlocks[i] = int.Parse(listStrUnlockS[i]);
            }
            for (int i = 0; i < listNeedUnlocks.Length; i++)
            {
                int tierNumber = listNeedUnlocks[i];
                for (int j = 0; j < 10; j++)
                {
                    int tier = j + 1;
                    // A tier is unlocked only while its slot is still empty, so tiers already in
                    // the save stay as they are; tier t lands in spaceShipDC[t-1].
                    if (tier == tierNumber && string.IsNullOrEmpty(data.spaceShipDC[j]) )
                    {
                        DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(tier), 1);
                        data.spaceShipDC[j] = PlayerPrefs.GetString(UpgradeWP.GetSpaceShipPrefsNew(tier));
                    }
                }
            }
        }
        // Drone numbers are not range-checked in CheckValideData: numbers outside 1..MAX_DRONE
        // match no j and are ignored, and filled slots are kept.
        if(!string.IsNullOrEmpty(ifDrones.text))
        {
            string[] listStrDrones = ifDrones.text.Replace(" ",string.Empty).Split(',');
            for (int i = 0; i < listStrDrones.Length; i++)
            {
                int droneNumber = int.Parse(listStrDrones[i]);
                for (int j = 1; j <= SyncDataUtil.MAX_DRONE; j++)
                {
                    if(j == droneNumber && string.IsNullOrEmpty(data.miniShipDC[j-1]))
                    {
                        DecodeData.Set(GAMESTATE.MINI_SHIP + j, 1);
                        data.miniShipDC[j-1] = PlayerPrefs.GetString(GAMESTATE.MINI_SHIP + j);
                    }
                }
            }
        }
        // Slot i holds the skin for ship k and variant l, where i = (k-1)*3 + (l-1). Code 52
        // matches k=5, l=2 and fills slot 13, and 101 fills slot 27. Only empty slots are filled,
        // and the break leaves only the variant loop.
        if(!string.IsNullOrEmpty(ifSkin.text))
        {
            string[] listStrSkins = ifSkin.text.Replace(" ",string.Empty).Split(',');
            for (int i = 0; i < data.skinDC.Length; i++)
            {
                if(string.IsNullOrEmpty(data.skinDC[i]))
                {
                    for (int j = 0; j < listStrSkins.Length; j++)
                    {
                        string skinfind = (GAMESTATE.SKIN + listStrSkins[j]);
                        for (int k = 1; k <= 10; k++)
                        {
                            for (int l = 1; l <= 3; l++)
                            {
                                string itemInList = (GAMESTATE.SKIN + k + l);
                                if(skinfind.Equals(itemInList) && i == (k - 1) * 3 + (l - 1))
                                {
                                    DecodeData.Set(skinfind, 1);
                                    data.skinDC[i] = PlayerPrefs.GetString(skinfind);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        // For each card dropdown, index 0 leaves the card untouched; any other index is stored as
        // the card value itself.
        if(CardTimeSuper.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, CardTimeSuper.value);
            data.cardSuperTimeDC = PlayerPrefs.GetString(GAMESTATE.CARD_SUPER_TIME);
        }
        if(CardDamage.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_DAMAGE, CardDamage.value);
            data.cardDamageDC = PlayerPrefs.GetString(GAMESTATE.CARD_DAMAGE);
        }
        if(CardPower.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_POWER, CardPower.value);
            data.cardPowerDC = PlayerPrefs.GetString(GAMESTATE.CARD_POWER);
        }
        if(CardSlowBullet.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, CardSlowBullet.value);
            data.cardSlowBulletDC = PlayerPrefs.GetString(GAMESTATE.CARD_SLOW_BULLET);
        }
        if(CardSlowEnemy.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, CardSlowEnemy.value);
            data.cardSlowEnemyDC = PlayerPrefs.GetString(GAMESTATE.CARD_SLOW_ENEMY);
        }
        if(CardSheildTime.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_SHEILD_TIME, CardSheildTime.value);
            data.cardSheildTimeDC = PlayerPrefs.GetString(GAMESTATE.CARD_SHEILD_TIME);
        }
        if(CardBombDamage.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, CardBombDamage.value);
            data.cardBombDameDC = PlayerPrefs.GetString(GAMESTATE.CARD_BOMB_DAME);
        }
        if(CardDroneTime.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_DRONE_TIME, CardDroneTime.value);
            data.cardDroneTimeDC = PlayerPrefs.GetString(GAMESTATE.CARD_DRONE_TIME);
        }
        if(CardQuestDrop.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_QUEST_DROP, CardQuestDrop.value);
            data.cardQuesrDropDC = PlayerPrefs.GetString(GAMESTATE.CARD_QUEST_DROP);
        }
        if(CardLuckyShip.value != 0)
        {
            DecodeData.Set(GAMESTATE.CARD_LUCKY_SHIP, CardLuckyShip.value);
            data.cardLuckyShipDC = PlayerPrefs.GetString(GAMESTATE.CARD_LUCKY_SHIP);
        }
        Debug.LogError("Change new data done!");
        UpdateStutus("Change new data done!");
    }

    public void StartProgess(string deviceID, AccountType accountType)
    {
        UpdateStutus("Start progress...."+deviceID);
        Debug.LogError("Start progress...." + deviceID);
        GetAccountID(deviceID, accountType);

    }
    /// <summary>
    /// A typed Facebook id is used directly as the account id. Otherwise the device id is linked
    /// through the backend and the result arrives in OnGetAccountIDComplete. Either way, loading
    /// starts at version 0.
    /// </summary>
    public void GetAccountID(string userDevideId, AccountType accountType)
    {
        this.accountType = accountType;
        if (string.IsNullOrEmpty(ifFacebooID.text))
        {
            Debug.Log("Getting AccountID... ");
            UpdateStutus("Getting AccountID... ");
            mLinkDeviceToSocialBehaviour.LinkDevice(userDevideId, accountType, string.Empty, string.Empty, string.Empty, OnGetAccountIDComplete);
        }
        else
        {
            LoadData(ifFacebooID.text, 0);
        }
    }

    /// <summary>
    /// An empty linked id ends the run here and clears the busy flag.
    /// </summary>
    void OnGetAccountIDComplete(int status, string linkedId)
    {
        if (!string.IsNullOrEmpty(linkedId))
        {
            Debug.Log("Found " + linkedId);
            UpdateStutus("Found " + linkedId);
            LoadData(linkedId, 0);
        }
        else
        {
            isProgressing = false;

            Debug.LogError("Can't found any account id for this device id");
            UpdateStutus("Can't found any account id for this device id");
        }
    }

    public void LoadData(string id, int version)
    {
        accountId = id;
        Debug.Log("Loading data for AccountID... " + id);
        UpdateStutus("Loading data for AccountID... " + id);
        mLoadGameVersionedBehaviour.LoadGame(deviceType, id, version, OnLoadDataComplete);
    }
    /// <summary>
    /// Starts from the prefs snapshot, which follows the wipe in OnClickChangeData, and replaces it
    /// with the server JSON when there is any. The edits are then applied, and the result is saved
    /// with the version this load returned.
    /// </summary>
    void OnLoadDataComplete(bool success, string newData, int newVersion)
    {
        if (success)
        {
            Debug.Log("Load data success... ");
            UpdateStutus("Load data success... ");

            SyncData data = SyncDataUtil.GetAllPlayerPrefData();
            if (!string.IsNullOrEmpty(newData))
            {
                data = JsonReader.Deserialize<SyncData>(newData);
            }
            else
            {
                Debug.Log("User không có data gắn với tài khoản có id " + accountId + ". Nên tạo mới hoàn toàn data cho user");
                UpdateStutus("User không có data gắn với tài khoản có id " + accountId + ". Nên tạo mới hoàn toàn data cho user");
            }

            UpdateNewData(ref data);
            string newDataV = JsonWriter.Serialize(data);
            UpdateData(accountId, accountType, newDataV, newVersion);

        }
        else
        {
            isProgressing = false;
            Debug.LogError("Load data faild... ");
            UpdateStutus("Load data faild... ");
        }
    }
    /// <summary>
    /// Wraps the serialized save with its account id and the version from the load, then passes it
    /// to the save behaviour. OnUpdateDataComplete clears the busy flag on both success and
    /// failure.
    /// </summary>
    public void UpdateData(string id, AccountType accountType, string data, int version)
    {
        SavedDataVersioned versioned = new SavedDataVersioned();
        versioned.data = data;
        versioned.id = id;
        versioned.version = version;
        Debug.LogError("Updating data for User... ");
        UpdateStutus("Updating data for User... ");
        mSaveGameVersionedBehaviour.SaveData(deviceType, versioned, OnUpdateDataComplete);
    }
    void OnUpdateDataComplete(bool success, bool accepted, string data, int newVersion)
    {
        isProgressing = false;
        if (success)
        {
            Debug.LogError("Update data success");
            UpdateStutus("Update data success");
        }
        else
        {
            Debug.LogError("Update data error");
            UpdateStutus("Update data error");
        }
    }
    /// <summary>
    /// Appends instead of replacing, so the panel shows the whole run; it also reopens the panel if
    /// it was closed.
    /// </summary>
    public void UpdateStutus(string msg)
    {
        allMsg += "\n" + msg;
        statusObj.SetActive(true);
        status.text = allMsg;
    }
    public void OnClickClose()
    {
        statusObj.SetActive(false);
    }

    /// <summary>
    /// Hides all pages, then shows only the new one, and reaching the last page hides Next. With 3
    /// pages, Next from index 1 goes to 2 and hides Next.
    /// </summary>
    public void OnclickNext()
    {
        prevButton.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(false);
        }
        pageIndex++;
        if (pageIndex >= pages.Length - 1)
        {
            pageIndex = pages.Length - 1;
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
        pages[pageIndex].SetActive(true);
    }
    /// <summary>
    /// Mirrors OnclickNext: stepping down to 0 hides Prev, and Next is shown again.
    /// </summary>
    public void OnclickPrev()
    {
        nextButton.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(false);
        }
        pageIndex--;
        if (pageIndex <= 0)
        {
            prevButton.SetActive(false);
            pageIndex = 0;
        }
        else
        {
            prevButton.SetActive(true);
        }
        pages[pageIndex].SetActive(true);
    }

    /// <summary>
    /// Wipes all prefs and reloads the DataTool scene, which resets the whole form.
    /// </summary>
    public void OnClickClearData()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("DataTool");
    }
    /// <summary>
    /// The device id and Facebook id inputs exclude each other: typing in one hides the other, and
    /// clearing it shows the other again.
    /// </summary>
    public void OnFacebookIDFill()
    {
        ifDeviceID.gameObject.SetActive(string.IsNullOrEmpty(ifFacebooID.text));
    }

    public void OnDeviceIDFill()
    {
        ifFacebooID.gameObject.SetActive(string.IsNullOrEmpty(ifDeviceID.text));
    }

}
