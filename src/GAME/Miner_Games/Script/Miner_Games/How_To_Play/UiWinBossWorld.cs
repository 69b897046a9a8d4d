/*
 * Runs the boss-world result screen. On Start it fills the damage and time texts and reveals the
 * panel after a short delay. It then adds this turn's damage to a running total, sends both values
 * to the server when a user id exists, and stores the total in PlayerPrefs. While fewer than three
 * turns are recorded, it also saves a wait-until timestamp. The Home button asks the server for
 * boss data and loads the boss scene or the home scene depending on the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class UiWinBossWorld : MonoBehaviour {
    public MGBossController mgBossController;
    public Text txtTime, txtTotalDame;
    public GameObject Ui;
    public Button Home;
    public TimeController time;

    void Awake()
    {
        Home.onClick.AddListener(() => { HomeBossWorld(); });
    }

    void Start()
    {
        ShowTotalDame();
        ShowTotalTime();
        StartCoroutine(WaitShowUi());
        GAMESTATE.isBossWorld = false;

        // For boss type 1, the turn damage is the sum of the controller's damage array. Other
        // types use totalDameInTurn as it was already set before this screen.
        if (GAMESTATE.bossWorld.bossType == 1)
        {
            ItemManager.totalDameBossWorld += Singleton<DungRequestBehaviour>.Instance.SumLongArray(mgBossController.Multi_GetDamageTaken());
            ItemManager.totalDameInTurn = Singleton<DungRequestBehaviour>.Instance.SumLongArray(mgBossController.Multi_GetDamageTaken());
        }
        else
        {
            ItemManager.totalDameBossWorld += ItemManager.totalDameInTurn;
        }

        int timePlay = PlayerPrefs.GetInt("TimePlayBossWorld", 0);
        string userIdAndTimePlay = GAMESTATE.user_id + timePlay;
        // If the turn damage is 300000 or more, the running total is reset to zero and nothing is
        // sent to the server.
        if (ItemManager.totalDameInTurn>=300000)
        {
            ItemManager.totalDameBossWorld = 0;
        }
        else
        {
            if (string.IsNullOrEmpty(GAMESTATE.user_id) == false)
            {
                WorldBossUser worldBossUser = new WorldBossUser(GAMESTATE.user_id, GAMESTATE.name,GAMESTATE.bossWorld.id, (long)ItemManager.totalDameInTurn, (long)ItemManager.totalDameBossWorld);
                DungRequestBehaviour.mPushDameUser.RequestDataBoss(worldBossUser, new Action<bool>((callback) => { }));
            }

            PlayerPrefs.SetFloat("DamgeInBosWolrd",
                ItemManager.totalDameBossWorld);
        }
        PlayerPrefs.SetFloat("DamgeInBosWolrd",
            ItemManager.totalDameBossWorld);
        int totalPlayBossMode = PlayerPrefs.GetInt("TotalTurnPlayBossMode", 0);
        if (totalPlayBossMode < 3)
        {
            // Stores the next-allowed time as the network clock's now plus timeWaitForOneTurn
            // minutes.
            DateTime time = Singleton<TimeFromToGoogle>.Instance.Now().AddMinutes(GAMESTATE.timeWaitForOneTurn);
            WriteTimestamp("IntervalTime", time);
            Debug.Log("time" + time);

        }
        // The per-turn value is cleared only after the display, the server request and the saved
        // total have used it.
        ItemManager.totalDameInTurn = 0;



    }

    public void HomeBossWorld()
    {
        // A true reply reloads the boss loop scene. A false reply clears the boss flag and returns
        // to the home scene.
        DungRequestBehaviour.mReadDataBossWorld.RequestDataBoss(callback =>
            {
                if (callback)
                {
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
                    Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
                }
                else
                {
                    GAMESTATE.isBossWorld = false;
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
                    Singleton<WaitScene>.Instance.LoadScene("Home");
                }
            },
            Error);
    }

    private void Error(string x)
    {
        
    }
    
    private void ShowTotalDame()
    {
        if (GAMESTATE.bossWorld.bossType == 1)
        {
            // N0 adds group separators and no decimals, so 1234567 shows as 1,234,567 in an
            // English culture.
            txtTotalDame.text = ((int) Singleton<DungRequestBehaviour>.Instance.SumLongArray(mgBossController.Multi_GetDamageTaken())).ToString("N0");
        }
        else
        {
            txtTotalDame.text = ((int) ItemManager.totalDameInTurn).ToString("N0");
        }
    }

    void ShowTotalTime()
    {
        txtTime.text = time.timebonus.ToString();
    }
    
    private IEnumerator WaitShowUi()
    {
        // The panel appears 0.4 seconds after Start.
        yield return new WaitForSeconds(0.4f);
        Ui.SetActive(true);
    }

    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // if there is no saved value, return default time
        long tempVal = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        // A missing key reads as the string "0", so a stored value of zero also gives the default.
        if (tempVal == 0)
        {
            return defaultValue;
        }

        // convert to DateTime and return
        return DateTime.FromBinary(tempVal);
    }

    private void WriteTimestamp(string key, DateTime time)
    {
        // ToBinary keeps the DateTime Kind, so FromBinary in ReadTimestamp restores the same
        // value.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

}
