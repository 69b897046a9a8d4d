/*
 * A popup that offers 2vs2 quick-play matches staked with gold or crystals, plus a help panel.
 * Start wires each button to a handler. Each stake handler plays a click sound, checks the play
 * conditions and the balance, then hides the popup. Once it has closed, the handler fetches a room
 * filter, builds a four-player team config and starts quick play. If the balance is short, the
 * popup hides first and then shows a not-enough notice.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIQickPlay2vs2 : ABIPlugins.SingletonPopup<UIQickPlay2vs2>
{
    public GameObject groupButton, groupHelp;
    public Button btnHelpOK, btnHelp, btnClose, btnGold20000, btnCrystal2, btnCrystal7;
    public Text txtTitle;
    private void Start()
    {
        btnClose.onClick.AddListener(delegate () { ClickClose(); });
        txtTitle.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_quick_play);
        // Each listener binds a fixed stake, so one handler method serves several buttons.
        btnGold20000.onClick.AddListener(delegate () { ClickGoldQuickPlay(20000, 10); });
        btnCrystal2.onClick.AddListener(delegate () { ClickOnlineCrystal(2); });
        btnCrystal7.onClick.AddListener(delegate () { ClickOnlineCrystal(7); });
        btnHelp.onClick.AddListener(delegate () { ClickHelpPvPCrazy(); });
        btnHelpOK.onClick.AddListener(delegate () { OnClickHelpOK(); });
    }
    public void Show()
    {
        Show(null);
    }
    private void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
    private void ClickGoldQuickPlay(int gold, int index)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Returning here leaves the popup open; the condition check runs before the balance is
        // checked.
        if (!UIQuickPlay1vs1.CheckPlayCondition(8, 70000))
        {
            return;
        }
        // The config is built before the balance check so the nested callbacks below can capture
        // it.
        PvPGameConfig config = PvPGameConfig.CreateGameConfig(4, gold, BetType.Gold, string.Empty, PVPType.PvP2vs2);
        if (Singleton<GoldInapp>.Instance.CheckGold(gold))
        {
            GameManager.difficultLevelCampaign = 0;
            // Match setup runs inside the Hide callback, so it starts only once the popup has
            // closed; GetQuickRoomFilter then hands its filter to the inner callback.
            Hide(delegate ()
            {
                UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, delegate (int[] roomFilter)
                {
                    // The captured config is parsed by ref first and only then given roomFilters,
                    // so the filter from GetQuickRoomFilter is what the config carries into
                    // QuickPlay.
                    ItemManager.ParsePvPRandomConfig(ref config);
                    config.roomFilters = roomFilter;
                    ItemManager.maxPlayer = 4;
                    PvPGameFlowHandler.Instance.SetPhotoEventCallback(PVPMode.PVPTeam);
                    PvPGameFlowHandler.Instance.QuickPlay(config);
                    Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.PvPTeam);
                });

            });
        }
        else
        {
            Hide(delegate () { UIQuickPlay1vs1.ShowNotEnoghGold(); });
        }
    }
    private void ClickOnlineCrystal(int crystal)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (!UIQuickPlay1vs1.CheckPlayCondition(8))
        {
            return;
        }
        if (Singleton<GoldInapp>.Instance.CheckCrystal(crystal))
        {
            // The 7-crystal stake must pass CheckCPCrazyMode and turns on full skills before the
            // match. Any other stake needs combatPower of at least 70000 instead. For example,
            // stake 2 with combatPower 65000 shows the notice dialog and returns with the popup
            // still open.
            if (crystal == 7)
            {
                if (!UIQuickPlay1vs1.CheckCPCrazyMode(crystal, 200000))
                {
                    return;
                }
                ItemManager.isPvpFullSkill = true;
                ItemManager.DisableSkinSuperLeague();
            }
            else if (ItemManager.combatPower < 70000)
            {
                string notice = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_cp_at_least_x, (object)(70000));
                ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(notice);
                return;
            }
            GameManager.difficultLevelCampaign = 0;
            // A stake of 7 maps to PvP2vs2Super; any other stake, such as 2, maps to PvP2vs2.
            PVPType pvpType = crystal == 7 ? PVPType.PvP2vs2Super : PVPType.PvP2vs2;
            PvPGameConfig config = PvPGameConfig.CreateGameConfig(4, crystal, BetType.Crystal, string.Empty, pvpType);
            Hide(delegate ()
            {
                UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, delegate (int[] roomFilter)
                {
                    ItemManager.ParsePvPRandomConfig(ref config);
                    config.roomFilters = roomFilter;
                    ItemManager.maxPlayer = 4;
                    PvPGameFlowHandler.Instance.SetPhotoEventCallback(PVPMode.PVPTeam);
                    PvPGameFlowHandler.Instance.QuickPlay(config);
                    Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.PvPTeam);
                });

            });
        }
        else
        {
            Hide(delegate () { UIQuickPlay1vs1.ShowNotEnoughCrystal(); });
        }

    }

    private void ClickHelpPvPCrazy()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The help group and the button group are shown one at a time; OnClickHelpOK swaps them
        // back.
        groupHelp.SetActive(true);
        groupButton.SetActive(false);
    }

    public void OnClickHelpOK()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        groupHelp.SetActive(false);
        groupButton.SetActive(true);
    }
}
