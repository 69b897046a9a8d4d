/*
 * Results screen for a lost world-boss turn. On Start it shows the turn's damage and the time
 * bonus, reveals the panel after a short delay, and folds the turn's damage into the running
 * world-boss total. For turns at or under 300000 damage it converts damage to clan points and,
 * when a user id is set, pushes a user record. It then writes an IntervalTime cooldown timestamp
 * once the stored turn count reaches the VIP-dependent limit, and clears
 * ItemManager.totalDameInTurn. The Home button shows an interstitial when allowed, then picks the
 * boss-world scene or Home from connectivity and a server read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UiLoseBossWorld : MonoBehaviour
{
    public MGBossController mgBossController;
    public Text txtTime, txtTotalDame;
    public GameObject Ui;
    public Button Home;
    public TimeController time;

    void Awake()
    {
        Home.onClick.AddListener(() => { HomeBossWorld();  });
    }

    void Start()
    {
        AchivermentManager.playWorldBoss++;
        Singleton<AchivermentManager>.Instance.UpdateData();
        // Both displays run before the damage bookkeeping below, so ShowTotalDame reads
        // totalDameInTurn before it is overwritten or reset at the end of Start.
        ShowTotalDame();
        ShowTotalTime();
        StartCoroutine(WaitShowUi());
                
        
        // Boss type 1 takes its damage from the sum of mgBossController's per-source damage array;
        // other types rely on totalDameInTurn having been accumulated during play. Either way the
        // turn's damage is added to the cross-turn total totalDameBossWorld.
        if (GAMESTATE.bossWorld.bossType == 1)
        {
            ItemManager.totalDameBossWorld += Singleton<DungRequestBehaviour>.Instance.SumLongArray(mgBossController.Multi_GetDamageTaken());
            ItemManager.totalDameInTurn = Singleton<DungRequestBehaviour>.Instance.SumLongArray(mgBossController.Multi_GetDamageTaken());
        }
        else
        {
            ItemManager.totalDameBossWorld +=  ItemManager.totalDameInTurn;
        }

        GAMESTATE.isMaxTurnInBossWorld = false;
      
        Debug.Log("=====" + (long)ItemManager.totalDameInTurn);
        if (ItemManager.totalDameInTurn <= 300000)
        {
            // The cast binds before the division, so fractional damage is truncated first and
            // 250000 damage gives 2500 clan points.
            int cpUser = (int)ItemManager.totalDameInTurn / 100;
            Singleton<DungRequestBehaviour>.Instance.ContributeClanPoint(ClanPointSupply.BossWorld, cpUser);

            int timePlay = PlayerPrefs.GetInt("TimePlayBossWorld", 0);

            // The server record is sent only when a user id is set, and its completion callback
            // ignores the result.
            if (string.IsNullOrEmpty(GAMESTATE.user_id) == false)
            {
                Debug.Log("=====" + (long) ItemManager.totalDameInTurn+"==="+GAMESTATE.bossWorld.id + "===" +GAMESTATE.bossWorld.id);
                WorldBossUser worldBossUser = new WorldBossUser(GAMESTATE.user_id, GAMESTATE.name,GAMESTATE.bossWorld.id, (long)ItemManager.totalDameInTurn, (long)ItemManager.totalDameBossWorld);
                DungRequestBehaviour.mPushDameUser.RequestDataBoss(worldBossUser, new Action<bool>((callback) => { }));
            }

            // Persists the cross-turn total locally; this line is reached only for turns within
            // the damage cap.
            PlayerPrefs.SetFloat("DamgeInBosWolrd",
                ItemManager.totalDameBossWorld);
        }
        // Cooldown rule: VIP 11 and above get 4 turns then 15 minutes, others get 2 turns then 30
        // minutes. The timestamp is written only when the stored turn count equals the limit
        // exactly, e.g. a non-VIP with TotalTurnPlayBossMode 2 gets the TimeFromToGoogle time plus
        // 30 minutes.
        int totalPlayBossMode = PlayerPrefs.GetInt("TotalTurnPlayBossMode", 0);
        int NumberTurn = 0;
        if (ItemManager.vip >= 11)
        {
            NumberTurn = 4;
            if (totalPlayBossMode == NumberTurn)
            {
                DateTime time = Singleton<TimeFromToGoogle>.Instance.Now().AddMinutes(15);
                WriteTimestamp("IntervalTime", time);
                Debug.Log("time"+time);
            }

        }
        else
        {
            NumberTurn = 2;
            if (totalPlayBossMode == NumberTurn)
            {
                DateTime time = Singleton<TimeFromToGoogle>.Instance.Now().AddMinutes(30);
                WriteTimestamp("IntervalTime", time);
                Debug.Log("time" + time);
            }

        }
        // Reset last, so the next turn starts from a clean per-turn value.
        ItemManager.totalDameInTurn = 0;
    }

    /// <summary>
    /// Shows the interstitial first, then navigates. Offline, it clears isBossWorld and goes Home.
    /// Online, it reads boss-world data and returns to BossWorldLoopy on success or Home on
    /// failure. The error callback discards its message, so no scene load happens on that path.
    /// </summary>
    public void HomeBossWorld()
    {
        ShowAdClickHome();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GAMESTATE.isBossWorld = false;
            Singleton<WaitScene>.Instance.LoadScene("Home");

        }
        else
        {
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
    }

    /// <summary>
    /// An interstitial is attempted only when ItemManager's spam check passes and the remote config
    /// is_accept_spam_show_inter is 1. LoadInter receives 1 or 0 depending on whether an ad is
    /// ready. Navigation here does not wait for the ad to close.
    /// </summary>
    private void ShowAdClickHome()
    {
        if (Singleton<ItemManager>.Instance.CheckSpamInter() &&
            TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
        {
            if (TSingleton<AdmobManager>.Instance.IsInterAvailable)
            {
                Singleton<AnalysticManager>.Instance.LoadInter(1);
                TSingleton<AdmobManager>.Instance.ShowInterstitial(delegate { });
            }
            else
            {
                Singleton<AnalysticManager>.Instance.LoadInter(0);
            }
        }
    }

    private void Error(string x)
    {
        
    }
    
    
    /// <summary>
    /// Same gating as ShowAdClickHome, but BossWorldLoopy is loaded in every branch: after the ad
    /// closes when one is shown, otherwise immediately.
    /// </summary>
    public void CheckShowAdClickHome()
    {
        if (Singleton<ItemManager>.Instance.CheckSpamInter() &&
            TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
        {
            if (TSingleton<AdmobManager>.Instance.IsInterAvailable)
            {
                Singleton<AnalysticManager>.Instance.LoadInter(1);
                TSingleton<AdmobManager>.Instance.ShowInterstitial(delegate
                {
                    Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
                });
            }
            else
            {
                Singleton<AnalysticManager>.Instance.LoadInter(0);
                Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
            }
        }
        else
        {
            Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
        }
    }
    
    void CallBackShowInter()
    {
        Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
    }
    
    private void ShowTotalDame()
    {
        if (GAMESTATE.bossWorld.bossType == 1)
        {
            // The sum is cast to int and formatted with "N0", so 1234567 shows with group
            // separators, e.g. 1,234,567 in a culture that uses commas.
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
        // WaitForSeconds uses scaled time, so the panel appears after 0.4 s only while
        // Time.timeScale is non-zero.
        yield return new WaitForSeconds(0.4f);
        Ui.SetActive(true);
    }

    private void WriteTimestamp(string key, DateTime time)
    {
        // Stored as the DateTime's ToBinary long in string form; it round-trips through
        // DateTime.FromBinary, as ReadTimestamp in UiWinBossWorld does.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

}
