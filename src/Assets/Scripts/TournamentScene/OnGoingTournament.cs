/*
 * Shows the tournament panel while a slot is in progress. On Start it initializes
 * TournamentHandler, and when the handler reports OnGoing it fills the league icons, totals,
 * ranked rows and the player's own row. It shows the reward countdown through the handler's tick
 * event, subscribing while enabled and unsubscribing when disabled. The play button charges the
 * entry fee in gold or crystal, joins the tournament and loads the tournament loading scene, after
 * first letting any pending asset download finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Localization;

namespace ElbeRix
{
    public class OnGoingTournament : MonoBehaviour
    {
        public ImageChange[] leagueIcon;
        public Text players;
        public Text rewards;
        public Text clock;
        public Image rewardUnitIcon;
        public Sprite[] rewardIconSprites;
        public Text myName;
        public Text myWave;
        public Text myTime;
        public GameObject Me;
        public Text playButtonText;
        public Image playButtonRewardUnitIcon;
        public GameObject playButton;
        public Transform layoutGroupTrans;
        /// <summary>
        /// Rank rows gathered from the layout's children in Awake; row i shows rank i+1.
        /// </summary>
        ArrayList listRankItem = new ArrayList();

        void Awake()
        {
            playButton.SetActive(false);
            for (var i = 0; i < layoutGroupTrans.childCount; i++)
            {
                listRankItem.Add(layoutGroupTrans.GetChild(i).GetComponent<BaseRankItem>());
            }
        }

        /// <summary>
        /// Handlers are added on enable and removed on disable, so a disabled panel gets no ticks
        /// or state changes.
        /// </summary>
        void OnEnable()
        {
            TournamentHandler.Instance.onRewardTimeTickEvent += onTick;
            TournamentHandler.Instance.OnTournamentStateChange += OnTournamentStateChange;
        }

        void OnDisable()
        {
            TournamentHandler.Instance.onRewardTimeTickEvent -= onTick;
            TournamentHandler.Instance.OnTournamentStateChange -= OnTournamentStateChange;
        }

        /// <summary>
        /// A user id is fetched or generated by AlriRelPvPLeaderBoard into user_id, then passed
        /// along with GAMESTATE.user_id, the saved name (NoName if unset) and the selected league.
        /// </summary>
        void Start()
        {
            string user_id = string.Empty;
            AlriRelPvPLeaderBoard.GetOrRandomUserId(ref user_id);
            TournamentHandler.Instance.Init(user_id, GAMESTATE.user_id, PlayerPrefs.GetString("NameUser", "NoName"), (LeagueType)ItemManager.tournamentLeague, false);
        }

        /// <summary>
        /// Only OnGoing is handled; other states leave the panel as it is.
        /// </summary>
        void OnTournamentStateChange(EventState state, UITourInfo info)
        {
            if (state == EventState.OnGoing)
            {
                Show(info);
            }
        }

        public void Show(UITourInfo tourInfo)
        {
            gameObject.SetActive(true);
            UpdateTourInfo(tourInfo);
            OnReceivedData(tourInfo.players, tourInfo.playerRewardInfos);
            UpdateMyInfo(TournamentHandler.Instance.AsynUserInfo);
            // activeTourCP minus one is the icon index, clamped at 0; for example, 3 picks index
            // 2.
            int cPOrderIndex = (int)ItemManager.activeTourCP - 1;
            if (cPOrderIndex < 0) cPOrderIndex = 0;
            for (var i = 0; i < leagueIcon.Length; i++)
            {
                leagueIcon[i].ChangeImageUI(cPOrderIndex, true);
            }
        }

        public void UpdateMyInfo(PlayerInfo user)
        {
            myName.text = user.nickname;
            myWave.text = user.wave.ToString();
            myTime.text = user.maTime;
            // The player's own row shows only when the league being viewed is the player's league;
            // otherwise its name, wave and time elements and their parents are hidden.
            if ((int)ItemManager.activeTourCP == ItemManager.tournamentLeague)
            {
                Me.SetActive(true);
            }
            else {
                myName.gameObject.SetActive(false);
                myWave.gameObject.SetActive(false);
                myWave.transform.parent.gameObject.SetActive(false);
                myTime.gameObject.SetActive(false);
                myTime.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides every row, then fills one per player in rank order. There must be at least as many
        /// child rows as players, each a TourUserRankItem, and a reward entry for each player
        /// index.
        /// </summary>
        public virtual void OnReceivedData(List<PlayerInfo> data, List<RewardInfo> rewardInfos)
        {
            for (int i = 0; i < listRankItem.Count; i++)
            {
                BaseRankItem item = (BaseRankItem)listRankItem[i];
                item.gameObject.SetActive(false);
            }
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    TourUserRankItem item = (TourUserRankItem)listRankItem[i];
                    item.gameObject.SetActive(true);
                    item.SetData(data[i], rewardInfos[i], (i + 1));
                }
            }
        }

        public virtual void UpdateTourInfo(UITourInfo tourinfo)
        {
            if (tourinfo != null)
            {
                // n0 formats with group separators and no decimals, for example 12345 as 12,345.
                this.players.text = tourinfo.totalUsers.ToString("n0");
                this.rewards.text = tourinfo.totalRewards.ToString("n0");
                if (playButtonText != null)
                {
                    playButtonText.text = tourinfo.requiredQuality.ToString();
                    playButtonRewardUnitIcon.sprite = GetRewardIconSprite(tourinfo.bonusType);
                }
            }
            // Play is offered only when viewing the player's own league.
            if (playButton != null && (int)ItemManager.activeTourCP == ItemManager.tournamentLeague)
            {
                playButton.SetActive(true);
            }
            else
            {
                playButton.SetActive(false);
            }
            rewardUnitIcon.sprite = GetRewardIconSprite(tourinfo.bonusType);
        }

        /// <summary>
        /// Index 1 holds the crystal sprite; index 0 is used for any other type.
        /// </summary>
        public Sprite GetRewardIconSprite(BonusType type)
        {
            return type == BonusType.Crystal ? this.rewardIconSprites[1] : this.rewardIconSprites[0];
        }

        public void onTick(String data)
        {
            clock.text = data;
        }

        /// <summary>
        /// When DownloadAll returns true, the click stops here, and its callback re-runs this
        /// method after a successful download, so the purchase happens only once assets are in
        /// place.
        /// </summary>
        public void OnPlayNowButtonClick()
        {
            if (MGLoadBundle.DownloadAll(delegate(bool success) {
                    if (success) {
                        OnPlayNowButtonClick();
                    }
            })) {
                return;
            }

            // The fee currency follows the config's bonus type: Gold charges gold, and anything
            // else charges crystal. With enough funds, the fee is taken, the play button hidden
            // and the tournament joined; otherwise a confirm dialog opens the in-app store dialog.
            if (TournamentHandler.Instance.RewardBonusType == BonusType.Gold)
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(TournamentHandler.Instance.RequireGoldOrCrystal))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-TournamentHandler.Instance.RequireGoldOrCrystal, SpendGold.Tournament);
                    if (playButton != null) playButton.SetActive(false);
                    TournamentHandler.Instance.JoinTournament();
                    Singleton<WaitScene>.Instance.LoadScene("LoadingGameTournament");
                }
                else
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate ()
                        {
                            SingletonPopup<DialogInapp>.Instance.Show(0, true);
                        }
                    );
                }
            }
            else
            {
                if (Singleton<GoldInapp>.Instance.CheckCrystal(TournamentHandler.Instance.RequireGoldOrCrystal))
                {
                    Singleton<GoldInapp>.Instance.UpdateCrystal(-TournamentHandler.Instance.RequireGoldOrCrystal, SpendCrystal.Tournament);
                    if (playButton != null) playButton.SetActive(false);
                    TournamentHandler.Instance.JoinTournament();
                    Singleton<WaitScene>.Instance.LoadScene("LoadingGameTournament");
                }
                else
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate ()
                        {
                            SingletonPopup<DialogInapp>.Instance.Show(0, true);
                        }
                    );
                }
            }
        }
    }
}
