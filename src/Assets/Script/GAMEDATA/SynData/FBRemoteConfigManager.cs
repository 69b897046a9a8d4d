/*
 * Wraps Firebase Remote Config: it registers in-app defaults for the listed RemoteConfigKey
 * entries, decides whether to use the cached values or fetch new ones, and offers typed getters.
 * Init waits for the Firebase dependency check, sets the editor database URL and then calls
 * InitRemoteConfig. InitRemoteConfig stores the completion callback, which both its cached path
 * and FetchAsync invoke. Getters read active values by the enum member's name and turn any
 * exception into a zero-like result. The Is* helpers build player-segment checks on top of the
 * getters.
 */
using Firebase;
using System;
using System.Collections.Generic;
using Firebase.Unity.Editor;
using Firebase.RemoteConfig;
using UnityEngine;

public class FBRemoteConfigManager : TSingleton<FBRemoteConfigManager>
{
    /// <summary>
    /// Default for both show-ads-handler keys; IsSpendUserGroup treats any other value of the
    /// spend-users key as the spending group.
    /// </summary>
    public const string DEFAUT_SHOW_ADS_HANDLER = "ninnin";

    DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    /// <summary>
    /// Set before the async work starts, so a second Init call is ignored even when the first one
    /// fails its dependency check.
    /// </summary>
    bool isInited = false;
    /// <summary>
    /// Shared by InitRemoteConfig and the FetchAsync continuation; it is replaced each time
    /// InitRemoteConfig runs.
    /// </summary>
    Action OnFetchCompleted;

    public void Init(string firebaseUrl, int reloadCycleInDay, Action OnFetchCompleted)
    {
        // Only exceptions thrown while starting the task are swallowed here; a dependency failure
        // inside the continuation is just logged.
        try
        {
            if (!isInited)
            {
                isInited = true;
                // The status is read again synchronously in the continuation, and only Available
                // leads on to InitializeFirebase.
                FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
                {
                    dependencyStatus = FirebaseApp.CheckDependencies();
                    if (dependencyStatus == Firebase.DependencyStatus.Available)
                    {
                        InitializeFirebase(firebaseUrl, reloadCycleInDay, OnFetchCompleted);
                    }
                    else
                    {
                        Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
                        // Firebase Unity SDK is not safe to use here.
                    }
                });
            }
        }
        catch (Exception)
        {
        }
    }

    public void InitDefault()
    {
        // These defaults apply to any key with no activated remote value, and their types (string,
        // float, int, bool) are what the typed getters convert from before a fetch. For example,
        // GetIntValue(inter_video_delay_cycle) returns 1800 (30 * 60) until a remote value is
        // active.
        FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object>()
        {
            { RemoteConfigKey.spend_users_show_ads_handler.ToString() , DEFAUT_SHOW_ADS_HANDLER },
            { RemoteConfigKey.show_ads_handler.ToString(), DEFAUT_SHOW_ADS_HANDLER},
            { RemoteConfigKey.spend_users_get_crystal_percent.ToString() ,0.1f },            
            { RemoteConfigKey.not_spend_users_get_crystal_percent.ToString(), 0.1f},
            { RemoteConfigKey.spend_users_get_crystal_downrate.ToString() ,2 },            
            { RemoteConfigKey.not_spend_users_get_crystal_downrate.ToString(), 2},
            { RemoteConfigKey.not_spend_users_gold_index.ToString(), 2},
            { RemoteConfigKey.spend_users_gold_index.ToString(), 2},
            { RemoteConfigKey.admob_mediation_show_percentage.ToString(), 50 },
            { RemoteConfigKey.inter_video_delay_cycle.ToString(), 30 * 60 },             // 30m
            { RemoteConfigKey.not_spend_show_inter_duration.ToString(), 1000},
            { RemoteConfigKey.type_best_sale_crystal.ToString(), 1},
            { RemoteConfigKey.first_crystal_price.ToString(), 2},
            { RemoteConfigKey.first_starter_pack_price.ToString(), 3},
            { RemoteConfigKey.active_one_time_offer.ToString(), false},
            { RemoteConfigKey.rate_recommend_popup.ToString(), 100},
            { RemoteConfigKey.starter_pack_group.ToString(), 2},
            { RemoteConfigKey.starter_pack1_type.ToString(), 4},
            { RemoteConfigKey.slow_motion_ratio.ToString(), 0.1f},
            { RemoteConfigKey.difficult_affect.ToString(), true},
            { RemoteConfigKey.pvp_difficult_affect.ToString(), true},
            { RemoteConfigKey.rate_inapp_endgame_show.ToString(), 100},
            { RemoteConfigKey.show_logic_button_gold_revive.ToString(), 0},
            { RemoteConfigKey.show_video_turn2_revive.ToString(), 0},
            { RemoteConfigKey.subscription_controller.ToString(), 0},
            { RemoteConfigKey.show_video_x2reward.ToString(), 1},
            { RemoteConfigKey.win_point_pvp_difficult_config.ToString(), 0},
            { RemoteConfigKey.unlock_endless_level.ToString(), 10},
            { RemoteConfigKey.tutorial_boss_config.ToString(), 0},
            { RemoteConfigKey.show_best_sale_crystal_low.ToString(), 1},
            { RemoteConfigKey.spend_user.ToString(), 0},
            { RemoteConfigKey.not_spend_user.ToString(), 0},
            { RemoteConfigKey.max_crystal_bonus_video.ToString(), 1},
            { RemoteConfigKey.offset_percent_gold_revive.ToString(), 5},
            { RemoteConfigKey.rate_DailyTask_X2Reward.ToString(), 50},
            { RemoteConfigKey.rate_Spin_X2Reward.ToString(), 50},
            { RemoteConfigKey.rate_Weeky_X2Reward.ToString(), 50},
            { RemoteConfigKey.rate_DailyGift_X2Reward.ToString(), 50},
            { RemoteConfigKey.pvp_play_fee.ToString(), 0},
            { RemoteConfigKey.on_off_DailyGift_X2Reward_HotItem.ToString(), 0},
            { RemoteConfigKey.on_off_DailyTask_X2Reward_Task3.ToString(), 0},
            { RemoteConfigKey.on_off_DailyTask_X2Reward_Task5.ToString(), 0},
            { RemoteConfigKey.cooldown_Popup_Inapp.ToString(), 10 * 60},
            { RemoteConfigKey.on_off_Vip1_LastUpgrade.ToString(), 1},
            { RemoteConfigKey.cooldown_First_VideoBonus.ToString(), 5 * 60},
            { RemoteConfigKey.cooldown_FreeGold_Video.ToString(), 30 * 60},
            { RemoteConfigKey.start_spam_level_inter.ToString(), 5},
            { RemoteConfigKey.cycle_check_spam_inter.ToString(), 30 * 60},
            { RemoteConfigKey.spam_inter_rate.ToString(), 100},
            { RemoteConfigKey.is_accept_spam_show_inter.ToString(), 0},
            { RemoteConfigKey.day_starterpack.ToString(), 2},
            { RemoteConfigKey.position_subscription_shop.ToString(), 0},
            { RemoteConfigKey.min_sync_game_progress_durarion_in_seconds.ToString(), 5 * 60},
            { RemoteConfigKey.time_delay_start_show_inter.ToString(), 60},
            { RemoteConfigKey.offset_time_spam_inter.ToString(), 100},
            { RemoteConfigKey.check_vip_for_starterpack.ToString(), 1},
        });        
    }

    void InitializeFirebase(string firebaseUrl, int reloadCycleInDay, Action OnFetchCompleted)
    {
        FirebaseApp app = FirebaseApp.DefaultInstance;
        // The URL passed in is set first and is then overwritten by the app options' database URL
        // when one is configured, so the options value wins.
        FirebaseEditorExtensions.SetEditorDatabaseUrl(app, firebaseUrl);
        if (app.Options.DatabaseUrl != null)
        {
            FirebaseEditorExtensions.SetEditorDatabaseUrl(app, app.Options.DatabaseUrl);
        }
        InitRemoteConfig(reloadCycleInDay, OnFetchCompleted);
    }

    public void InitRemoteConfig(int reloadCycleInDay, Action OnFetchCompleted)
    {        
        this.OnFetchCompleted = OnFetchCompleted;
        // Defaults are registered before any activation or fetch, so getters have values even when
        // the callback fires from the cached path.
        InitDefault();

        bool fetched = false;        
        // A fetch happens when the last fetch did not succeed, or when the successful fetch is
        // older than reloadCycleInDay days; otherwise the stored fetch is activated and the
        // callback runs at once. Example: with reloadCycleInDay 1 and a fetch 30 hours ago,
        // FetchTime + 24h is earlier than now, Compare returns 1 and a new fetch starts.
        if (FirebaseRemoteConfig.Info.LastFetchStatus == Firebase.RemoteConfig.LastFetchStatus.Success)
        {
            if (DateTime.Compare(DateTime.Now, (FirebaseRemoteConfig.Info.FetchTime + new TimeSpan(reloadCycleInDay, 0, 0, 0))) > 0)
            {
                fetched = true;
            }
            else
            {
                FirebaseRemoteConfig.ActivateFetched();
            }
        }
        else
        {
            fetched = true;
        }
        if (fetched)
        {
            FetchAsync();
        }
        else
        {
            if (OnFetchCompleted != null)
            {
                OnFetchCompleted();
            }
        }
    }

    // Start a fetch request.
    public void FetchAsync()
    {
        try
        {
            // Uses the library's default cache expiration. The continuation activates values only
            // on Success but invokes the callback for every outcome, so the callback does not mean
            // new values arrived.
            FirebaseRemoteConfig.FetchAsync(FirebaseRemoteConfig.DefaultCacheExpiration).ContinueWith(task =>
            {
                var info = FirebaseRemoteConfig.Info;
                switch (info.LastFetchStatus)
                {
                    case LastFetchStatus.Success:
                        bool activated = FirebaseRemoteConfig.ActivateFetched();
                        break;
                }
                if (OnFetchCompleted != null)
                {
                    OnFetchCompleted();
                }
            });
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Each getter looks the key up by the enum member's name. When the lookup throws, this one
    /// returns an empty string, GetBoolValue returns false, and GetIntValue and GetFloatValue
    /// return 0.
    /// </summary>
    public string GetStringValue(RemoteConfigKey key)
    {
        try
        {
            var rs = FirebaseRemoteConfig.GetValue(key.ToString());
            return rs.StringValue;
        }
        catch(Exception)
        {
            return string.Empty;
        }
    }

    public bool GetBoolValue(RemoteConfigKey key)
    {
        try
        {
            bool rs = FirebaseRemoteConfig.GetValue(key.ToString()).BooleanValue;
            // A false value for difficult_affect is logged as an error but still returned; its
            // registered default is true.
            if (key == RemoteConfigKey.difficult_affect && rs == false)
            {
                Debug.LogError("KEY difficult_affect = false");
            }
            return rs;
        }
        catch(Exception)
        {
            return false;
        }
    }

    public int GetIntValue(RemoteConfigKey key)
    {
        try
        {
            var rs = FirebaseRemoteConfig.GetValue(key.ToString());
            // LongValue is narrowed to int with a plain cast, so values outside the int range wrap
            // around.
            return (int)(rs.LongValue);
        }
        catch(Exception)
        {
            return 0;
        }
    }

    public float GetFloatValue(RemoteConfigKey key)
    {
        try
        {
            var rs = FirebaseRemoteConfig.GetValue(key.ToString());
            return (float)(rs.DoubleValue);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public bool IsSpendUserGroup()
    {
        // True whenever the remote string differs from DEFAUT_SHOW_ADS_HANDLER, and that includes
        // the fallback result GetStringValue returns on an exception.
        return GetStringValue(RemoteConfigKey.spend_users_show_ads_handler).Equals(DEFAUT_SHOW_ADS_HANDLER) == false;
    }

    public bool IsPredictSpendUser()
    {
        // Both predict checks need the remote int to be exactly 1; the default 0 and any other
        // value read as false.
        return GetIntValue(RemoteConfigKey.spend_user) == 1;
    }

    public bool IsPredictNotSpendUser()
    {
        return GetIntValue(RemoteConfigKey.not_spend_user) == 1;
    }

    public bool IsLocalSpendUser()
    {
        // Unlike the other checks, this reads DecodeData for GAMESTATE.VIP rather than remote
        // config and counts any non-zero value as spending.
        return (DecodeData.Get(GAMESTATE.VIP) != 0);
    }
}
