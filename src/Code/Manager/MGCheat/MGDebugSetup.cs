/*
 * A debug setup screen that fills its input fields from saved progress on enable and writes them
 * back on save. Encoded progress goes through DecodeData, and plain cheat values go through
 * PlayerPrefs. txtOutput doubles as the save state: OnEdit sets it to NOT SAVED, while OnEnable
 * and OnSave set it to SAVED. LoadNextScene checks that text before moving on to LoadStart, unless
 * skipWarning is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MGDebugSetup : MonoBehaviour
{
    public InputField ifGold;
    public InputField ifCrystal;
    public InputField ifLevelUnlock;
    public InputField ifBossUnlock;
    public InputField ifGunUnlocks;
    public InputField ifEndlessWaveStage;
    public InputField ifPhotonVersion;
    public InputField ifCombatPower;
    public InputField ifDrones;
    public InputField ifEventLevel;
    public InputField ifPiece;
    public Toggle tServerTest;

    public GameObject warning;
    public Text txtOutput;
    public GameObject objLoading;

    void OnEnable()
    {
        if (PlayerPrefs.HasKey("GoldDC"))
            ifGold.text = DecodeData.Get("GoldDC", 0).ToString();
        if (PlayerPrefs.HasKey("TotalCrystalDC"))
            ifCrystal.text = DecodeData.Get("TotalCrystalDC", 0).ToString();
        if (PlayerPrefs.HasKey("LevelDC"))
            ifLevelUnlock.text = DecodeData.Get("LevelDC", 0).ToString();
        if (PlayerPrefs.HasKey("LevelBossSeeDC"))
            ifBossUnlock.text = DecodeData.Get("LevelBossSeeDC", 0).ToString();

        string gunText = string.Empty;
        // Lists unlocked ships 1 to 10 as comma-separated numbers, such as "1,3,4", counting a
        // ship whose stored value is above 0.
        for (int i = 1; i <= 10; i++)
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) > 0)
                gunText = gunText + (gunText.Length > 0 ? "," : string.Empty) + i;
        }
        ifGunUnlocks.text = gunText;

        if (PlayerPrefs.HasKey("mileStoneWave"))
            ifEndlessWaveStage.text = PlayerPrefs.GetInt("mileStoneWave").ToString();
        if (PlayerPrefs.HasKey("PhotonVersion"))
            ifPhotonVersion.text = PlayerPrefs.GetInt("PhotonVersion").ToString();
        if (PlayerPrefs.HasKey("CheatCP"))
            ifCombatPower.text = PlayerPrefs.GetInt("CheatCP").ToString();
        if (PlayerPrefs.HasKey("CheatDrones"))
            ifDrones.text = PlayerPrefs.GetInt("CheatDrones").ToString();

        string dText = string.Empty;
        // Builds the same kind of list for drones from MiniShipDC1 to MiniShipDC10.
        for (int i = 1; i <= 10; i++)
        {
            if (DecodeData.Get("MiniShipDC" + i, 0) > 0)
                dText = dText + (dText.Length > 0 ? "," : string.Empty) + i;
        }
        ifDrones.text = dText;
        if (PlayerPrefs.HasKey("Level" + GAMESTATE.nameEvent))
            ifEventLevel.text = DecodeData.Get("Level" + GAMESTATE.nameEvent, 0).ToString();
        if (PlayerPrefs.HasKey("ServerTest"))
            tServerTest.isOn = PlayerPrefs.GetInt("ServerTest") == 1;
        if (PlayerPrefs.HasKey("CheatPiece"))
            ifPiece.text = PlayerPrefs.GetInt("CheatPiece").ToString();

        txtOutput.text = "SAVED";
        txtOutput.color = Color.green;
    }

    public void OnEdit(string str)
    {
        // Empty edit text leaves the status unchanged.
        if (!string.IsNullOrEmpty(str))
        {
            txtOutput.text = "NOT SAVED";
            txtOutput.color = Color.red;
        }
    }

    public void OnSave()
    {
        // int.Parse throws FormatException on non-numeric text, which stops the rest of the save.
        if (!string.IsNullOrEmpty(ifGold.text))
            DecodeData.Set("GoldDC", int.Parse(ifGold.text));
        if (!string.IsNullOrEmpty(ifCrystal.text))
            DecodeData.Set("TotalCrystalDC", int.Parse(ifCrystal.text));
        if (!string.IsNullOrEmpty(ifLevelUnlock.text))
        {
            DecodeData.Set("LevelDC", int.Parse(ifLevelUnlock.text));
            // Unlocking levels also sets boss-seen to the level divided by 4, so 13 gives 3.
            // Campaigns 1 to 13 are then each set to 3.
            DecodeData.Set("LevelBossSeeDC", int.Parse(ifLevelUnlock.text) / 4);
            for (int i = 1; i <= int.Parse(ifLevelUnlock.text); i++)
                DecodeData.Set("PassCampaignDC" + i, 3);
        }
        // Runs after the level unlock, so an explicit boss value overrides the derived one.
        if (!string.IsNullOrEmpty(ifBossUnlock.text))
            DecodeData.Set("LevelBossSeeDC", int.Parse(ifBossUnlock.text));
        if (!string.IsNullOrEmpty(ifGunUnlocks.text))
        {
            var gStr = ifGunUnlocks.text.Replace(" ", string.Empty).Split(',');
            var gi = new int[gStr.Length];
            // All ten ship keys are zeroed first, so ships missing from the list become locked.
            for (int i = 0; i < 10; i++)
                PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefsNew(i + 1), 0);
            for (int i = 0; i < gStr.Length; i++)
                DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(int.Parse(gStr[i])), 1);
        }
        if (!string.IsNullOrEmpty(ifEndlessWaveStage.text))
            PlayerPrefs.SetInt("mileStoneWave", int.Parse(ifEndlessWaveStage.text));
        if (!string.IsNullOrEmpty(ifPhotonVersion.text))
            PlayerPrefs.SetInt("PhotonVersion", int.Parse(ifPhotonVersion.text));
        if (!string.IsNullOrEmpty(ifCombatPower.text))
            PlayerPrefs.SetInt("CheatCP", int.Parse(ifCombatPower.text));
        if (!string.IsNullOrEmpty(ifDrones.text))
        {
            var dStr = ifDrones.text.Replace(" ", string.Empty).Split(',');
            // Drones are only added and never cleared. "2,5" sets MiniShipDC2 and MiniShipDC5.
            for (int i = 0; i < dStr.Length; i++)
                DecodeData.Set("MiniShipDC" + dStr[i], 1);
        }
        if (!string.IsNullOrEmpty(ifEventLevel.text))
            DecodeData.Set("Level" + GAMESTATE.nameEvent, int.Parse(ifEventLevel.text));
        // The toggle is written on every save, even when all other fields are empty.
        PlayerPrefs.SetInt("ServerTest", tServerTest.isOn ? 1 : 0);
        if (!string.IsNullOrEmpty(ifPiece.text))
        {
            var pieceVal = int.Parse(ifPiece.text);
            PlayerPrefs.SetInt("CheatPiece", pieceVal);
            // Every save adds pieceVal pieces again.
            Singleton<ItemManager>.Instance.AddPiece(pieceVal);
        }

        PlayerPrefs.Save();

        txtOutput.text = "SAVED";
        txtOutput.color = Color.green;
    }

    public void LoadNextScene(bool skipWarning)
    {
        // Any status other than "SAVED" shows the warning unless skipWarning is set.
        if (!skipWarning && txtOutput.text != "SAVED")
        {
            warning.SetActive(true);
            return;
        }
        objLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("LoadStart");
    }

    public void CloseWarning()
    {
        warning.SetActive(false);
    }

}
