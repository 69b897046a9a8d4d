    /*
     * Shows the clan tournament leaderboards as four pages: top clans, top members, top users by
     * wins and top win streaks. The two arrow buttons step currentType through them with
     * wrap-around. Each page reads its list from GAMESTATE.clanTourInfo and fills its row widgets
     * only the first time it is shown; later visits just reactivate the already filled object.
     * Each Show method hides the other three page objects before activating its own, and Start
     * opens on the clan page.
     */
    using System.Collections.Generic;
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using Newtonsoft.Json;
    using ABIPlugins;

public class PopupLeaderBoard : SingletonPopup<PopupLeaderBoard>
    {
        /// <summary>
        /// Page index: 0 clans, 1 members, 2 user wins, 3 win streaks. It starts at 0 to match the
        /// page Start shows.
        /// </summary>
        int currentType;
        public Text nameLeaderboard;

        public Button btnTrai;
        public Button btnPhai;

        public GameObject ojTopClan;
        public GameObject ojTopMember;
        public GameObject ojTopUserWin;
        public GameObject ojTopUserWinStreak;

        /// <summary>
        /// Each flag is set after its page is first shown. Rows are filled once, so later changes
        /// to clanTourInfo are not redrawn while this popup instance lives.
        /// </summary>
        bool fristTimeCLickToplan = false;
        bool fristTimeCLickTopMember = false;
        bool fristTimeCLickTopUserWin = false;
        bool fristTimeCLickTopUserWinStreak = false;

        /// <summary>
        /// Row widgets are filled by index. Each list needs at least as many entries as the
        /// matching clanTourInfo list.
        /// </summary>
        public List<UiShowClanTourInfor> topClan = new List<UiShowClanTourInfor>();
        public List<UiShowUserTourInfor> topMember = new List<UiShowUserTourInfor>();
        public List<UiShowUserTourInfor> topUserWin = new List<UiShowUserTourInfor>();
        public List<UiShowUserTourInfor> topUserWinStreak = new List<UiShowUserTourInfor>();
    
        void Start()
        {
            ShowTopClan();
            // btnTrai steps back one page and btnPhai steps forward one.
            btnTrai.onClick.AddListener(() => { NextLeaderBoard(-1); });
            btnPhai.onClick.AddListener(() => { NextLeaderBoard(1); });
        }

        public void Show()
        {
            Show(null);
        }

        public void Hide()
        {
            base.Hide();
        }

        void NextLeaderBoard(int index)
        {
            Debug.Log(index);
            // Wraps around: from 0 with -1 gives -1, which becomes 3; from 3 with +1 gives 4,
            // which becomes 0.
            currentType += index;
            if (currentType < 0)
            {
                currentType = 3;
            }else if (currentType >3)
            {
                currentType = 0;
            }
            switch (currentType)
            {
                case 0:
                    ShowTopClan();
                    break;
                case 1:
                    ShowTopMember();
                    break;
                case 2:
                    ShowTopUserWin();
                    break;
                case 3:
                    ShowTopUserWinStreak();
                    break;
                // After the wrap, currentType is always 0 to 3, so this case does not run.
                default:
                    break;

            }
        }
        void ShowTopClan()
        {
            nameLeaderboard.text = Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt19");
            ojTopUserWin.SetActive(false);
            ojTopMember.SetActive(false);
            ojTopUserWinStreak.SetActive(false);
            if (!fristTimeCLickToplan)
            {
                // Rows get rank i + 1, so the first entry is shown as rank 1.
                int total = GAMESTATE.clanTourInfo.topClan.Count;
                for(int i = 0; i < total; i++)
                {
                    topClan[i].Show(GAMESTATE.clanTourInfo.topClan[i], i + 1);
                }
                ojTopClan.SetActive(true);
            }else
            {
                ojTopClan.SetActive(true);
            }
            fristTimeCLickToplan = true;
        }

        void ShowTopMember()
        {
            nameLeaderboard.text = Localization.LocalizationManager.Instance.GetLocalizedValue("txt_top_member");
            ojTopUserWin.SetActive(false);
            ojTopClan.SetActive(false);
            ojTopUserWinStreak.SetActive(false);
            if (!fristTimeCLickTopMember)
            {
                // The member page reads topMember and ranks it the same way.
                int total = GAMESTATE.clanTourInfo.topMember.Count;
                for (int i = 0; i < total; i++)
                {
                    topMember[i].Show(GAMESTATE.clanTourInfo.topMember[i], i + 1);
                }
                ojTopMember.SetActive(true);
            }else
            {
                ojTopMember.SetActive(true);
            }
            fristTimeCLickTopMember = true;
        }

        void ShowTopUserWin()
        {
            nameLeaderboard.text = Localization.LocalizationManager.Instance.GetLocalizedValue("txt_top_users");
            ojTopClan.SetActive(false);
            ojTopMember.SetActive(false);
            ojTopUserWinStreak.SetActive(false);
            if (!fristTimeCLickTopUserWin)
            {
                // The user-wins page reads the topUser list.
                int total = GAMESTATE.clanTourInfo.topUser.Count;
                for (int i = 0; i < total; i++)
                {
                    topUserWin[i].Show(GAMESTATE.clanTourInfo.topUser[i], i + 1);
                }
                ojTopUserWin.SetActive(true);
            }else
            {
                ojTopUserWin.SetActive(true);
            }
            fristTimeCLickTopUserWin = true;
        }

        void ShowTopUserWinStreak()
        {
            nameLeaderboard.text = Localization.LocalizationManager.Instance.GetLocalizedValue("txt_top_win_streak");
            ojTopClan.SetActive(false);
            ojTopMember.SetActive(false);
            ojTopUserWin.SetActive(false);
            if (!fristTimeCLickTopUserWinStreak)
            {
                // The win-streak page reads topWinStreak.
                int total = GAMESTATE.clanTourInfo.topWinStreak.Count;
                for (int i = 0; i < total; i++)
                {
                    topUserWinStreak[i].Show(GAMESTATE.clanTourInfo.topWinStreak[i], i + 1);
                }
                ojTopUserWinStreak.SetActive(true);
            }else
            {
                ojTopUserWinStreak.SetActive(true);
            }
            fristTimeCLickTopUserWinStreak = true;
        }

    }
