    /*
     * Drives the clan tournament screen. Start connects the PvP flow, wires the buttons, picks a
     * countdown target from GAMESTATE.clanTourConfig and fills the player and clan panels. Update
     * then counts down to that target each frame against TimeFromToGoogle time; once it passes, it
     * switches the screen to the next-tournament state and stops. When no tournament is running,
     * ShowInfo also requests the clan tour history, and its callback sums the latest reward. Fight
     * checks gold, builds a two-player clan tour config and starts quick play once room filters
     * arrive.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using Localization;
    using ABIPlugins;
    using System;

public  class ClanTourManager : MonoBehaviour
    {
        /// <summary>
        /// Time left until the target, recomputed every frame in Update while counting.
        /// </summary>
        private TimeSpan countTime;
        /// <summary>
        /// Countdown target: built from tillEndMs while a tournament is on and from tillNextMs
        /// otherwise. Inside this class the name Time refers to this field, not UnityEngine.Time.
        /// </summary>
        private DateTime Time;
        /// <summary>
        /// Set once Start has chosen the target; cleared when the countdown passes zero so Update
        /// stops.
        /// </summary>
        private bool startCountTime;
        public Text txtTitle;
        public Text txtTime;
        public Button btnPlay;
        public Button btnDetail;
        [Header("Info")]
        public Image userAvatar;
        public Text txtUserName;
        public Text txtUserWin;
        public Text txtUserWinStreak;

        public GameObject ojWinCount;
        public GameObject ojReward;
        public Text txtReward;

        public Image clanAvatar;
        public Text txtClanName;
        public Text txtClanWinount;
        public Text txtPrice;

        public Button btnLeaderboard;

        private void Start()
        {
            TSingleton<PvPGameFlowHandler>.Instance.SetPhotoEventCallback(PVPMode.PVPSingle);
            // The connect callback ignores its bool argument and re-shows Play only when the
            // config says a tournament is running.
            TSingleton<PvPGameFlowHandler>.Instance.Connect(delegate (bool callback)
            {
                if (GAMESTATE.clanTourConfig.ontime)
                {
                    btnPlay.gameObject.SetActive(true);
                }
            }, 3);

            btnLeaderboard.onClick.AddListener(Leaderboard);
            btnPlay.onClick.AddListener(Fight);
            btnDetail.onClick.AddListener(Detail);
            // ontime decides both the countdown target and whether Play is visible from the start.
            if (GAMESTATE.clanTourConfig.ontime)
            {
                Time = ItemManager.ConvertTimestampToUTCtime(GAMESTATE.clanTourConfig.tillEndMs);
                this.txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_ongoing");
                btnPlay.gameObject.SetActive(true);
            }else
            {
                Time = ItemManager.ConvertTimestampToUTCtime(GAMESTATE.clanTourConfig.tillNextMs);
                this.txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_next_tournament");
                btnPlay.gameObject.SetActive(false);
            }
            startCountTime = true;
            ShowInfo();
        }

        private void Update()
        {
            if (startCountTime)
            {
                // countTime goes negative once the server-synced time passes the target.
                countTime = Time - Singleton<TimeFromToGoogle>.Instance.TimeGoogle();
                if (countTime.TotalSeconds >= 0)
                {
                    // Hours alone drops whole days, so longer spans need the day prefix. For 1 day
                    // 2h 3m 4s left, TotalDays is about 1.09 and the text is "1 " plus the
                    // localized day word plus "02:03:04". For 5h 6m 7s it is just "05:06:07".
                    if (countTime.TotalDays <1)
                    {
                        txtTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countTime.Hours, countTime.Minutes, countTime.Seconds);
                    }
                    else
                    {
                        txtTime.text = ((int)countTime.TotalDays)  +" "+ TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_day")+ string.Format("{0:D2}:{1:D2}:{2:D2}", countTime.Hours, countTime.Minutes, countTime.Seconds);
                    }
                }
                else
                {
                    txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_next_tournament");
                    txtTime.text = string.Empty;
                    btnPlay.gameObject.SetActive(false);
                    startCountTime = false;
                }
            }
        }

        void ShowInfo()
        {
            // N0 formats with group separators and no decimals.
            txtPrice.text = GAMESTATE.clanTourConfig.goldCost.ToString("N0");
            Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(userAvatar, GAMESTATE.user_id);
            txtUserName.text = GAMESTATE.name;
            txtUserWin.text = GAMESTATE.clanTourInfo.mine.winCount.ToString();
            txtUserWinStreak.text = GAMESTATE.clanTourInfo.mine.winStreak.ToString("N0");
            clanAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);
            txtClanName.text = GAMESTATE.clanInfo.name;
            txtClanWinount.text = GAMESTATE.clanTourInfo.myClan.winCount.ToString("N0");
            // Both branches hide the reward panel. Only the not-running branch hides Play and asks
            // for history, whose CallBack later shows the reward.
            if (GAMESTATE.clanTourConfig.ontime)
            {
                txtUserWin.text = GAMESTATE.clanTourInfo.mine.winCount.ToString();
                ojReward.SetActive(false);
            }else
            {
                txtUserWin.text = GAMESTATE.clanTourInfo.mine.winCount.ToString();
                ojReward.SetActive(false);
                btnPlay.gameObject.SetActive(false);
                DungRequestBehaviour.mReadClanTourHistory.Request(CallBack);
            }
        }
        
        void Fight()
        {
            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
            // Entry requires at least goldCost gold; the same cost is passed as the bet in the
            // game config.
            if (Singleton<GoldInapp>.Instance.CheckGold(GAMESTATE.clanTourConfig.goldCost))
            {
                ItemManager.maxPlayer = 2;
                PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, GAMESTATE.clanTourConfig.goldCost, BetType.Gold, "", PVPType.PVP1vs1ClanTour, 3);
                GameManager.difficultLevelCampaign = 0;

                // Quick play starts only inside the filter callback, after ParsePvPRandomConfig
                // has adjusted config by ref and the returned room filters are set on it.
                UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, delegate (int[] roomFilter) {
                    ItemManager.ParsePvPRandomConfig(ref config);
                    config.roomFilters = roomFilter;
                    TSingleton<PvPGameFlowHandler>.Instance.QuickPlay(config);

                    Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.ClanTour);
                });

            }
            else
            {
                // Without enough gold, a confirm dialog offers the in-app purchase popup instead.
                SingletonPopup<DialogConfirm>.Instance
                    .Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                        delegate
                        {
                            SingletonPopup<DialogInapp>.Instance.Show(0, true);
                        });
            }
        }

        void Leaderboard()
        {
            SingletonPopup<PopupLeaderBoard>.Instance.Show();
        }

        void Detail()
        {
            SingletonPopup<PopupDetaiClanTour>.Instance.Show();
        }
        void CallBack(ReadClanTourHistoryResponse data)
        {
            // Sums the gold of every user record whose time equals the first record's time. For
            // example, times [T1, T1, T0] with gold [100, 50, 30] give 150. An empty list gives 0.
            // Data is non-null here because ReadClanTourHistory calls back only on an OK response.
            int total = data.userRecs.Count;
            
            int reward = 0;
            for (int i = 0; i < total; i++)
            {
                if (i == 0)
                {
                    reward+= data.userRecs[i].gold;
                }
                else if (data.userRecs[i].time == data.userRecs[0].time)
                {
                    reward += data.userRecs[i].gold;
                }                   
            }
            txtReward.text = reward.ToString("N0");
            // Swaps the win-count panel for the reward panel.
            ojWinCount.SetActive(false);
            ojReward.SetActive(true);
        }
    }
