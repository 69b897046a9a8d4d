/*
 * Plays the endless, world boss, tournament and event modes from their Home or ChoseLevel buttons.
 * It checks each mode's scenes, texts, saved prefs and the requests that reach the server. The
 * constructor puts an Answers front server between the game and the server the base class starts,
 * and points GAME_SERVER at that front. A test can then script the response for one request type
 * with Answer, and every other request is forwarded. Each step presses what a player would and
 * steps the engine with EngineLoop.RunUntil until a condition holds. Dispose resets the static
 * game state these tests set, so the next test starts from defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using BraroTo;
using BraroTo.Data;
using BraroTo.Message;
using BraroTo.Message.Impl.Tournament;
using BraroTo.Message.Impl.WorldBoss;
using ElbeRix;
using GameDevWare.Serialization;
using Game.Tests.Net;
using GameServer;
using MessagePack;
using MessagePack.Resolvers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Events
{
    /// <summary>
    /// Each test gets its own front server from the constructor. The statics in GAMESTATE and
    /// ItemManager outlive a test, which is why Dispose clears them.
    /// </summary>
    public class ModesTests : ServerTest
    {
        /// <summary>
        /// The game's server for this test. Answers scripted on it last until it is disposed.
        /// </summary>
        readonly Answers answers;

        public ModesTests()
        {
            // server.Start() gives the URL of the base class's server. The front forwards every
            // request it has no scripted answer for to that URL.
            answers = new Answers(server.Start());
            // The game reads GAME_SERVER for each request, so from here on every request goes to
            // the front.
            Environment.SetEnvironmentVariable("GAME_SERVER", answers.Url);
        }

        public override void Dispose()
        {
            // Closing the front also sets GAME_SERVER back to the value it had when the front was
            // created.
            answers.Dispose();
            GAMESTATE.nameEvent = string.Empty;
            GAMESTATE.EV = new List<UserEndless>();
            GAMESTATE.user_id = string.Empty;
            GAMESTATE.bossWorld = new WorldBossConfig();
            GAMESTATE.isBossWorldGoing = false;
            // The chained assignment sets both the claim state and the rank to 0.
            GAMESTATE.CheckClamGive = GAMESTATE.rank = 0;
            ItemManager.tournamentLeague = 0;
            ItemManager.activeTourCP = 0;
            base.Dispose();
        }

        // A player past the tutorial at the given level comes from the first scene to Home, then opens the asked scene.
        static void Open(string scene, int level = 20)
        {
            // ComeHome brings a player at this campaign level from the first scene to Home.
            ComeHome(level);
            Singleton<WaitScene>.Instance.LoadScene(scene);
            // The test fails here if the asked scene never becomes active within RunUntil's frame
            // budget.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == scene));
            // Two more frames pass before the caller touches the scene's UI.
            Frames(2);
        }

        // ChoseLevel's endless tab, its play button and the ship-and-items popup's Play, through LoadingEndLess.
        static void PlayEndless()
        {
            Open("ChoseLevel");
            UIChooseLevel choose = UIChooseLevel.instance;
            choose.btnEndless.onClick.Invoke();
            choose.btnPlayEndless.onClick.Invoke();
            // The popup's PlayCampaign starts the run here too, once the endless tab has been
            // chosen.
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.PlayCampaign();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "LoadingEndLess"));
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "EndLess"));
            // The tests count the generated waves, so this waits until the generator has filled
            // its list.
            Assert.True(EngineLoop.RunUntil(() => EndlessLevelGenerator.Instance.levels.Count > 0));
        }

        [Fact]
        public void EndlessRunStartsThroughLoadingEndLessWithGeneratedWavesAndItsWinShowsTheMilestone()
        {
            PlayEndless();
            // The first stage has 10 waves, the same target that the endless tab shows.
            Assert.Equal(10, EndlessLevelGenerator.Instance.levels.Count);

            // Fight keeps the ship's bullets hitting the enemies until the win dialog is up.
            Assert.True(Play.CampaignTests.Fight(() => UIGameplay.instance.dialogWin.activeSelf));
            Assert.Equal(10, SingletonGame<LevelManager>.Instance.GetWave());
            // Winning the first stage at wave 10 saves milestone 2.
            Assert.Equal(2, EndlessLevelGenerator.GetSaveMileStone);
            var win = UIGameplay.instance.dialogWin.GetComponent<UIEndlessWin>();
            Assert.True(win.groupReward[(int)EndlessRewardType.Gold].activeSelf);
            // The win dialog puts an x before the gold and a thousands separator in it: 5000 shows
            // as x5,000.
            Assert.Equal("x5,000", win.rewardQualityTexts[(int)EndlessRewardType.Gold].text);
            // The check is a lower bound, so it holds whatever gold the player had before the run.
            Assert.True(DecodeData.Get(GAMESTATE.GOLD, 0) >= 5000);
        }

        // ChoseLevel's endless tab (UIEndlessManager): the first stage, its target wave and its milestone's reward.
        [Fact]
        public void TheEndlessTabShowsTheStageItsTargetAndItsReward()
        {
            // The same tab is opened here at campaign level 12.
            Open("ChoseLevel", 12);
            UIChooseLevel.instance.btnEndless.onClick.Invoke();
            var endless = UIChooseLevel.instance.groupEndless.GetComponent<UIEndlessManager>();
            Assert.True(endless.gameObject.activeSelf);
            // The stage, its target of 10 waves and its 5,000 gold match what a first-stage win
            // pays in the test above. Here the reward text has no x.
            Assert.Equal("Stage. 1", endless.stateButtonText.text);
            Assert.Equal("10", endless.targetPoint.text);
            Assert.True(endless.groupReward[(int)EndlessRewardType.Gold].activeSelf);
            Assert.Equal("5,000", endless.rewardQualityTexts[(int)EndlessRewardType.Gold].text);
            // Opening the tab raises no dialog.
            Assert.Null(Dialog);
        }

        // The ship is hit until it has lost its lives, and the revive is declined: the run's end dialog shows.
        static void EndByDeath()
        {
            // Each frame hits the ship only while it is alive, and stops once the save-me dialog
            // shows. The limit is 3600 frames.
            Assert.True(EngineLoop.RunUntil(() => { if (!Player.Instance.IsDeath) Player.Instance.TakeHit(); return UIGameplay.instance.dialogSaveMe.activeSelf; }, 3600));
            // One frame passes before the save-me dialog's skip button is pressed.
            Frames(1);
            UISaveMe.instance.btnSkip.onClick.Invoke();
            // The endless end dialog shows at once on skip. The tournament's run ends in this same
            // dialog object.
            Assert.True(UIGameplay.instance.dialogEndless.activeSelf);
        }

        // An endless run ended by the ship's death, the revive declined, with today's endless quest 16 (endless runs): its
        // dialog shows the wave and counts the quest.
        [Fact]
        public void AnEndlessRunEndedByDeathShowsItsWaveAndCountsTodaysEndlessQuest()
        {
            PlayEndless();
            // The quest id is stored before GetCurrentValue, so the quest manager reads it.
            PlayerPrefs.SetInt("endless_Quest", 16);
            DailyQuestManager.GetCurrentValue();
            EndByDeath();
            // The ship dies without fighting, so the run ends on wave 1.
            Assert.Equal("1", UIGameplay.instance.dialogEndless.GetComponent<DialogEndless>().txtWave.text);
            // One ended endless run counts 1 toward today's quest.
            Assert.Equal(1, PlayerPrefs.GetInt("endless_Value"));
        }

        // Home's world boss button reads the server's live boss (its records) and opens BossWorldLoopy, whose play opens the fight.
        static void EnterWorldBossFight()
        {
            Open("Home");
            // A user id is set before the button is pressed, and Dispose clears it.
            GAMESTATE.user_id = "u1";
            BossWorldHomeController.instance.AddActionBtn();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossWorldLoopy"));
            // Boss id 7 is in the server's answer. The wait lasts until that answer has been read
            // into GAMESTATE.
            Assert.True(EngineLoop.RunUntil(() => GAMESTATE.bossWorld.id == 7));
            Assert.True(GAMESTATE.isBossWorldGoing);
            Assert.True(GameManagerBossWord.instance.btnPlay.gameObject.activeSelf);

            GameManagerBossWord.instance.btnPlay.onClick.Invoke();
            // The play scene and its UIGameplay both have to exist before the fight goes on.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossWorldPlay" && UIGameplay.instance != null));
            Frames(60);
        }

        // The ship's bullets hit the live boss (boss2, the kind the server's boss is) until the fight's damage text shows it.
        static string HitTheBoss()
        {
            // The server's boss appears as boss2, the object that the damage checks rely on.
            Assert.True(GameManager.Instance.boss2.activeSelf);
            Text damage = UnityEngine.Object.FindObjectOfType<DameInTurn>().txtTotalDame;
            // A damage text that is no longer "0" shows that at least one hit counted.
            Assert.True(Play.CampaignTests.Fight(() => damage.text != "0"));
            return damage.text;
        }

        [Fact]
        public void WorldBossIsReadFoughtInBossWorldPlayUntilItsTimerEndsAndTheDamageIsPushed()
        {
            EnterWorldBossFight();
            string damage = HitTheBoss();
            // Hitting the boss alone does not end the fight.
            Assert.False(UIGameplay.instance.dialogOutOfTime.activeSelf);

            // The fight's last ten seconds (of its ten minutes).
            GameManager.Instance.timeController.timebonus = 590;
            // Setting the timer to 590 leaves ten seconds of the fight's 600. The out-of-time
            // dialog shows within 1200 frames.
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogOutOfTime.activeSelf, 1200));
            // The timer has reached the fight's 600 s.
            Assert.True(GameManager.Instance.timeController.timebonus >= 600);
            // The damage is pushed to the server once the fight ends.
            Assert.True(EngineLoop.RunUntil(() => Array.Exists(server.Served, s => s.EndsWith("DamageWorldBossRequest"))));
            // The out-of-time dialog repeats the damage text that was read during the fight.
            Assert.Equal(damage, UIGameplay.instance.dialogOutOfTime.GetComponent<UiLoseBossWorld>().txtTotalDame.text);
        }

        // The player's death ends the fight (no revive in a world boss fight) in its lose dialog, which reports the damage.
        [Fact]
        public void AWorldBossFightEndedByDeathShowsAndPushesItsDamage()
        {
            EnterWorldBossFight();
            string damage = HitTheBoss();
            // One hit after the boss has been hit is enough to end this fight.
            Player.Instance.TakeHit();
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogLose.activeSelf));
            // The fight goes straight to the lose dialog without offering a revive.
            Assert.False(UIGameplay.instance.dialogSaveMe.activeSelf);
            Assert.True(EngineLoop.RunUntil(() => Array.Exists(server.Served, s => s.EndsWith("DamageWorldBossRequest"))));
            Assert.Equal(damage, UIGameplay.instance.dialogLose.GetComponent<UiLoseBossWorld>().txtTotalDame.text);
        }

        // The game keeps a tournament's times on its config's date (UTC), and the server's tournament of the day (its
        // records) plays until 23:58: a test run in the last minutes of a day, or in the first minute of the next, waits
        // until the next day's tournament has been on for a minute.
        static void AwayFromMidnight()
        {
            TimeSpan time = DateTime.UtcNow.TimeOfDay;
            // For example, at 23:57:00 this sleeps 24h − 23:57 + 1 min, which is 4 minutes, and
            // wakes at 00:01. At 00:00:20 it sleeps 40 s.
            if (time > new TimeSpan(23, 56, 0)) Thread.Sleep(TimeSpan.FromDays(1) - time + TimeSpan.FromMinutes(1));
            else if (time < TimeSpan.FromMinutes(1)) Thread.Sleep(TimeSpan.FromMinutes(1) - time);
        }

        // A tournament that is on: it started 55 s ago, its play time ends in 5 s.
        void TournamentEndingSoon()
        {
            AwayFromMidnight();
            // AsynDateTime.Now is the game's clock, so the start is 55 s before the game's now.
            DateTime start = AsynDateTime.Now.AddSeconds(-55);
            var config = new ReadTournamentConfigResponse();
            // The config's date and start time are written in the formats the game reads. A
            // playDur of 1 with a start 55 s ago leaves 5 s to play. The entry is 500.
            config.config = new TournamentConfig { req = 500, bonusType = BonusType.Gold.ToString(), date = start.ToString("yyyy/MM/dd"),
                numTour = 1, startTime = start.ToString("HH:mm:ss"), playDur = 1, rewardDur = 1, waitDur = 0 };
            // There is one rank reward entry with an empty reward list.
            config.rankRewards = new List<TournamentReward> { new TournamentReward { rewards = new List<Reward>() } };
            // This scripted config replaces the server's own, so the tournament the game reads is
            // the one set up here.
            answers.Answer(AbiRequestType.READ_TOURNAMENT_CONFIG, config);
        }

        // ChoseLevel's tournament button signs the player in, then the Tournament scene shows the tournament that is on.
        static OnGoingTournament OpenTournament()
        {
            Open("ChoseLevel");
            // Opening the tournament needs a sign-in, which the login popup's button gives a frame
            // later.
            UIChooseLevel.instance.btnTournament.onClick.Invoke();
            Frames(1);
            ABIPlugins.SingletonPopup<PopupLoginFB>.Instance.btnLogin.onClick.Invoke();
            OnGoingTournament panel = null;
            // The panel is looked up inside the condition. The wait ends only once the Tournament
            // scene is active and the panel's play button shows.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Tournament" && (panel = UnityEngine.Object.FindObjectOfType<OnGoingTournament>()) != null && panel.playButton.activeSelf));
            return panel;
        }

        static void EnterGameTournament(OnGoingTournament panel)
        {
            panel.OnPlayNowButtonClick();
            // Play takes the 500 entry. From 800 that leaves exactly 300: CheckGold passes at 300
            // and fails at 301.
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(300) && !Singleton<GoldInapp>.Instance.CheckGold(301));
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "GameTournament" && UIGameplay.instance != null));
            // The run is played in tournament mode.
            Assert.Equal(GamePlayMode.Tournament, ItemManager.PlayMode);
        }

        // The server's tournament of the day shows with its detail and top list (its records); its entry fee is paid on
        // joining, and the run, played until the ship has lost its lives and the revive is declined, ends in its result,
        // and its record is uploaded.
        [Fact]
        public void TheServersTournamentIsJoinedForItsEntryPlayedToItsResultAndItsRecordUploaded()
        {
            AwayFromMidnight();
            // 800 gold pays the 500 entry and leaves 300, as EnterGameTournament checks.
            Singleton<GoldInapp>.Instance.UpdateGold(800, CollectGold.Campaign);
            OnGoingTournament panel = OpenTournament();
            // Player count, reward pool, entry fee and first-ranked nickname all come from the
            // server's tournament records.
            Assert.Equal("3", panel.players.text);
            Assert.Equal("1,500", panel.rewards.text);
            Assert.Equal("500", panel.playButtonText.text);
            Assert.Equal("Mira", panel.layoutGroupTrans.GetChild(0).GetComponent<TourUserRankItem>().nickname.text);

            EnterGameTournament(panel);
            // The join reaches the server as PlayTournamentRequest.
            Assert.True(EngineLoop.RunUntil(() => Array.IndexOf(server.Served, "/api1/as/pack PlayTournamentRequest") >= 0));
            // The run is fought to wave 2, so the score is past the first wave.
            Assert.True(Play.CampaignTests.Fight(() => SingletonGame<LevelManager>.Instance.GetWave() >= 2));
            EndByDeath();
            DialogEndTour result = UIGameplay.instance.dialogEndless.GetComponent<DialogEndTour>();
            // The result's wave and time come from the live LevelManager and the timer.
            Assert.Equal(SingletonGame<LevelManager>.Instance.GetWave().ToString(), result.txtWave.text);
            Assert.Equal(GameManager.Instance.timeController.timebonus.ToString(), result.txtTime.text);
            // checkUpdate shows that the score upload has answered.
            Assert.True(EngineLoop.RunUntil(() => TournamentHandler.Instance.checkUpdate));
            Assert.Contains("/api1/as/pack UpdateTopTournamentRequest", server.Served);
            // The run's wave is kept as the player's high wave for this tournament.
            Assert.Equal(SingletonGame<LevelManager>.Instance.GetWave(), PlayerPrefs.GetInt("HighWaveCurrentTournament"));
            // The first-play flag is set once the player has joined a tournament.
            Assert.Equal(1, PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_TOURNAMENT));
        }

        // A tournament whose play time ends during the run uploads the score and goes back to the Tournament scene.
        [Fact]
        public void ATournamentEndingDuringTheRunUploadsItsScoreAndGoesBackToTheTournament()
        {
            // The tournament used here is scripted to end 5 s into the run.
            TournamentEndingSoon();
            Singleton<GoldInapp>.Instance.UpdateGold(800, CollectGold.Campaign);
            EnterGameTournament(OpenTournament());
            // The run is not fought. The upload comes from the play time running out, within 900
            // frames.
            Assert.True(EngineLoop.RunUntil(() => Array.IndexOf(server.Served, "/api1/as/pack UpdateTopTournamentRequest") >= 0, 900));
            Assert.True(EngineLoop.RunUntil(() => TournamentHandler.Instance.checkUpdate));
            // A confirm dialog shows after the upload. Its OK takes the player back to the
            // Tournament scene.
            Assert.True(DialogConfirm.Instance.gameObject.activeSelf);
            DialogConfirm.Instance.OnClickOk();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Tournament"));
        }

        [Fact]
        public void AFailedScoreUploadStillCallsTheGameBack()
        {
            AwayFromMidnight();
            // The upload's answer carries an error status.
            var refused = new UpdateTopTournamentResponse();
            refused.status = GameServerStandIn.ErrorStatus;
            answers.Answer(AbiRequestType.UPDATE_TOP_TOURNAMENT, refused);
            Open("ChoseLevel");
            // Opening ChoseLevel makes the game read the tournament detail. The upload waits until
            // that read has reached the server.
            Assert.True(EngineLoop.RunUntil(() => Array.IndexOf(server.Served, "/api1/as/pack ReadTournamentDetailRequest") >= 0));
            Frames(5);
            bool called = false;
            // This sends wave 12 in 01:05 straight through the handler, with no run played.
            TournamentHandler.Instance.SendUserMatchInfo(12, "01:05", () => called = true);
            Assert.True(EngineLoop.RunUntil(() => called));
            // The wave is stored in prefs even though the server refused the upload.
            Assert.Equal(12, PlayerPrefs.GetInt("wave"));
        }

        // The score upload answered with a top list of the given waves (players p2, p3...), after the tournament is read.
        void SendScore(int wave, params int[] top)
        {
            // The player count is the size of the top list, and the reward pool is 1500.
            var detail = new TournamentDetail { players = top.Length, rewards = 1500, records = new List<TournamentUserScore>() };
            // Players are numbered from p2 up. For top 14, 9, 5 this makes p2 with wave 14, p3
            // with 9 and p4 with 5, each in 02:00.
            for (int i = 0; i < top.Length; i++) detail.records.Add(new TournamentUserScore { id = "p" + (i + 2), nickname = "P" + (i + 2), wave = top[i], maTime = "02:00" });
            var answer = new UpdateTopTournamentResponse();
            answer.detail = detail;
            // A later Answer for the same type replaces this one.
            answers.Answer(AbiRequestType.UPDATE_TOP_TOURNAMENT, answer);
            bool called = false;
            // The callback runs once the upload has been answered, and the test waits for it.
            TournamentHandler.Instance.SendUserMatchInfo(wave, "01:05", () => called = true);
            Assert.True(EngineLoop.RunUntil(() => called));
        }

        void ReadTournament()
        {
            AwayFromMidnight();
            Open("ChoseLevel");
            // The tournament detail has to be read before SendScore's upload, as in the
            // failed-upload test.
            Assert.True(EngineLoop.RunUntil(() => Array.IndexOf(server.Served, "/api1/as/pack ReadTournamentDetailRequest") >= 0));
            Frames(5);
        }

        [Fact]
        public void AWaveBelowTheRewardedPlacesDoesNotPutThePlayerOnTop()
        {
            ReadTournament();
            // Against waves 14, 9 and 5, a wave of 6 would be third, and IsPlayerGetOnTop is
            // false.
            SendScore(6, 14, 9, 5);
            Assert.False(TournamentHandler.Instance.IsPlayerGetOnTop());
        }

        [Fact]
        public void AClaimAfterAnEarlierClaimAndANewTopScoreDoesNotFail()
        {
            ReadTournament();
            TournamentHandler.Instance.Claim();
            // A wave of 20 beats 14 and 9, which puts the player on top.
            SendScore(20, 14, 9);
            Assert.True(TournamentHandler.Instance.IsPlayerGetOnTop());
            // Failures collects what goes wrong inside the call. A second Claim has to leave it
            // empty.
            Assert.Empty(Failures(() => TournamentHandler.Instance.Claim()));
            // The claim takes the player off the top.
            Assert.False(TournamentHandler.Instance.IsPlayerGetOnTop());
        }

        [Fact]
        public void TournamentEntryIsRefusedWithoutTheGold()
        {
            AwayFromMidnight();
            // 499 is one gold short of the 500 entry.
            Singleton<GoldInapp>.Instance.UpdateGold(499, CollectGold.Campaign);
            OnGoingTournament panel = OpenTournament();
            panel.OnPlayNowButtonClick();
            Frames(5);
            Assert.Equal("Tournament", ActiveScene);
            // The refused entry takes no gold.
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(499));
            Assert.True(DialogConfirm.Instance.gameObject.activeSelf);
            // A refused entry sends no join request to the server.
            Assert.DoesNotContain("/api1/as/pack PlayTournamentRequest", server.Served);
        }

        // A player of another league sees its tournament without their own wave and time, and without the play button.
        [Fact]
        public void AnotherLeaguesTournamentStaysShownWithoutThePlayersOwnWaveAndTime()
        {
            AwayFromMidnight();
            OpenTournament();
            // This picks the CP range that is not the player's league: league 1 gets Range_2, and
            // any other league gets Range_1.
            ItemManager.activeTourCP = ItemManager.tournamentLeague == 1 ? CPRange.Range_2 : CPRange.Range_1;
            // The scene is reloaded so that the panel is built with the changed range.
            Singleton<WaitScene>.Instance.LoadScene("Tournament");
            Frames(1);
            OnGoingTournament panel = null;
            // A players text of "3" shows the tournament's detail has been read again.
            Assert.True(EngineLoop.RunUntil(() => (panel = UnityEngine.Object.FindObjectOfType<OnGoingTournament>()) != null && panel.players.text == "3"));
            Frames(2);
            Assert.True(panel.gameObject.activeSelf);
            Assert.False(panel.playButton.activeSelf || panel.myWave.gameObject.activeInHierarchy || panel.myTime.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// This formats the game clock shifted by the given hours. For example, At(-0.5) is half an
        /// hour ago.
        /// </summary>
        static string At(double hoursFromNow) { return AsynDateTime.Now.AddHours(hoursFromNow).ToString("yyyy-MM-dd HH:mm:ss"); }

        // The event schedule that the first scene holds, set to the given times from now.
        static void Schedule(double start, double end, double rewardEnd)
        {
            // The schedule lives on the first scene's language loader and is edited in place.
            TimeEvent schedule = UnityEngine.Object.FindObjectOfType<Localization.StartupLanguageLoader>().timeEvent;
            schedule.startTime = At(start);
            schedule.endTime = At(end);
            schedule.rewardEndTime = At(rewardEnd);
            // Two frames let Home's event button pick up the new times.
            Frames(2);
        }

        [Fact]
        public void EventButtonFollowsTheScheduleBeforeDuringRewardingAndAfterTheEvent()
        {
            Open("Home");
            EventController home = EventController.instance;
            Image image = home.btnEvent.GetComponent<Image>();
            // An event that starts in 1 hour has status 1 and shows the before sprite. The
            // countdown reads 00:59 because a few seconds have already passed.
            Schedule(1, 50, 60);
            Assert.Equal(1, TimeEvent.status);
            Assert.Same(home.BeforeEvent, image.sprite);
            Assert.Equal("00:59", home.txtMinute.text);

            // The event started a day ago and ends in 10 days and 1 hour, so it has status 2 and
            // shows 10 days left.
            Schedule(-24, 10 * 24 + 1, 12 * 24);
            Assert.Equal(2, TimeEvent.status);
            Assert.True(home.btnEvent.gameObject.activeSelf);
            Assert.Same(home.Eventstart, image.sprite);
            Assert.Equal("10Event day", home.txtDay.text);

            // The event ended half an hour ago, with rewards for 10 more hours: the after sprite
            // shows and the button stays.
            Schedule(-48, -0.5, 10);
            Assert.Same(home.AfterEvent, image.sprite);
            Assert.True(home.btnEvent.gameObject.activeSelf);

            // Once the reward time is over, the status is 0 and the button hides.
            Schedule(-48, -24, -1);
            Assert.Equal(0, TimeEvent.status);
            Assert.False(home.btnEvent.gameObject.activeSelf);
        }

        // The event button's way in once signed in: the event's info (name, top list) and award are read, then the
        // Event scene opens.
        Manager OpenEvent(int coins, double start, double end, double rewardEnd)
        {
            var info = new ReadEventInfoResponse();
            info.name = "Xmas";
            info.running = true;
            // The scripted event has two records, which the leaderboard shows in the order they
            // are given.
            info.records = new List<UserEndless> { new UserEndless { id = "a", name = "Ann", score = 900 }, new UserEndless { id = "b", name = "Bob", score = 700 } };
            answers.Answer(AbiRequestType.READ_EVENT_INFO, info);
            GAMESTATE.user_id = "u1";
            Open("Home");
            Schedule(start, end, rewardEnd);
            bool read = false;
            // The award is read only after the event info. read is set only once both have
            // answered, so the info's success flag is what counts.
            DungRequestBehaviour.mGetInforEvent.RequestEventInfoRequest(ok => DungRequestBehaviour.mGetAwardEvent.RequestAwardEvent(award =>
            {
                GAMESTATE.CheckClamGive = award;
                read = ok;
            }));
            Assert.True(EngineLoop.RunUntil(() => read));
            // The coin key is "coin" followed by the event name read from the server, the same key
            // the tests read back.
            DecodeData.Set("coin" + GAMESTATE.nameEvent, coins);
            Singleton<WaitScene>.Instance.LoadScene("Event");
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Event" && UIRewardAll.instance != null));
            Frames(2);
            return Manager.Instance;
        }

        [Fact]
        public void EventExchangeTradesCoinsForAnItemItsTopListShowsAndItsLevelsWinCreditsCoins()
        {
            // The event has 1500 coins, started a day ago and ends in two days.
            Manager manager = OpenEvent(1500, -24, 48, 72);
            Assert.Equal("Xmas", GAMESTATE.nameEvent);
            Assert.Equal("1500", manager.framecoin.text);

            ExchangeAward offer = manager.exchange[0];
            manager.ButtonExchange();
            // The sixth offer costs 6000 coins.
            Assert.Equal("6000", manager.exchange[5].AcoinExchange.text);
            int power = ItemManager.numPower;
            offer.ClickExchange();
            // Confirming the first offer costs 1000 coins: 1500 becomes 500. It adds a power item
            // and gold.
            DialogConfirm.Instance.OnClickYes();
            Assert.Equal(500, DecodeData.Get("coinXmas", 0));
            Assert.Equal("500", manager.framecoin.text);
            Assert.Equal(power + 1, ItemManager.numPower);
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(1000));
            Assert.Equal("x1", UIRewardAll.instance.itemReward[1].txtValue.text);
            // The pack's pref key is built from the event name and the offer's cost of 1000.
            Assert.Equal(1, PlayerPrefs.GetInt("PackEventXmas1000"));
            Assert.True(offer.exchageDone.activeSelf);
            // A traded offer shows as done and is hidden from the list.
            Assert.False(offer.gameObject.activeSelf);

            manager.ButtonLeaderBoard();
            // The leaderboard has one active row for each record read.
            Assert.Equal(GAMESTATE.EV.Count, Array.FindAll(manager.topeventleader, r => r.gameObject.activeSelf).Length);
            Assert.Equal("Ann", manager.topeventleader[0].Name.text);
            Assert.Equal("700", manager.topeventleader[1].Acoin.text);

            manager.StartEventGame();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "LevelEvent" && UIGameplay.instance != null));
            Assert.Equal(GamePlayMode.Event, ItemManager.PlayMode);
            Assert.True(GameManager.Instance.isEvent);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Level1(Clone)") != null));
            // The level has started once a flying enemy is alive, within 900 frames.
            Assert.True(EngineLoop.RunUntil(() => GameManager.aliveEnemies.Exists(e => e.GetComponent<EnemyFly>() != null), 900));

            // The level's win (its waves and boss down) credits its event coins, 10 for the level and its first-pass
            // bonus of 100, and pushes the new score.
            int pushes = Array.FindAll(server.Served, s => s.EndsWith("PushEventScoreRequest")).Length;
            Assert.True(Play.CampaignTests.Fight(() => UIGameplay.instance.dialogWin.activeSelf));
            // The level pays 10 coins plus a first-pass bonus of 100, which totals 110.
            Assert.Equal("110", UIGameplay.instance.dialogWin.GetComponent<DialogEventGAme>().total.text);
            // 500 coins left after the trade plus 110 makes 610.
            Assert.Equal(610, DecodeData.Get("coinXmas", 0));
            // The event level moves on to 2.
            Assert.Equal(2, DecodeData.Get("LevelXmas", 0));
            // Exactly one more score push reaches the server.
            Assert.True(EngineLoop.RunUntil(() => Array.FindAll(server.Served, s => s.EndsWith("PushEventScoreRequest")).Length == pushes + 1));
        }

        [Fact]
        public void ExchangeIsRefusedWithoutEnoughEventCoins()
        {
            // 999 coins is one short of the first offer's 1000.
            Manager manager = OpenEvent(999, -24, 48, 72);
            ExchangeAward offer = manager.exchange[0];
            manager.ButtonExchange();
            // The offer is already marked as out of reach when the list opens.
            Assert.True(offer.deactive.activeSelf);
            offer.ClickExchange();
            Assert.False(DialogConfirm.Instance.gameObject.activeSelf);
            Assert.Equal(999, DecodeData.Get("coinXmas", 0));
            // The player ends up with no gold at all, so nothing was paid out.
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(1));
        }

        [Fact]
        public void AfterTheEventItsAwardForTheServersRankIsShownAndClaimed()
        {
            var award = new ReadEventAwardResponse();
            award.rank = 3;
            // The scripted award gives rank 3.
            answers.Answer(AbiRequestType.READ_EVENT_AWARD, award);
            // The event ended an hour ago, with 48 more hours of rewards.
            Manager manager = OpenEvent(0, -72, -1, 48);
            Assert.Equal(GetAwardEvent.CanClaim, GAMESTATE.CheckClamGive);
            Assert.True(manager.GiveGift.activeSelf);
            // Rank 3's gift is 30000 gold.
            Assert.Equal("30000", manager.GiftCoin.text);

            manager.ClamGiveEvent();
            Assert.Equal(30000, DecodeData.Get(GAMESTATE.GOLD, 0));
            // After the claim, CheckClamGive is 2.
            Assert.Equal(2, GAMESTATE.CheckClamGive);
            // The claim is pushed to the server.
            Assert.True(EngineLoop.RunUntil(() => Array.IndexOf(server.Served, "/api1/as/pack ClaimEventAwardRequest") >= 0));
        }
    }

    // A loopback server in front of the game-server stand-in: it answers the request types given to it with the
    // responses given, and hands every other request on to the stand-in.
    sealed class Answers : IDisposable
    {
        /// <summary>
        /// This client forwards unscripted requests to the base class's server.
        /// </summary>
        readonly HttpClient client = new HttpClient();
        /// <summary>
        /// Maps a request type to the serialized body that answers it.
        /// </summary>
        readonly Dictionary<long, byte[]> answers = new Dictionary<long, byte[]>();
        readonly ScriptedServer front;

        public Answers(string standIn)
        {
            // The front always answers with status 200, whether the answer is scripted or
            // forwarded.
            front = new ScriptedServer(200, async (path, body) =>
            {
                // The request body is read as a contractless MessagePack map, so its "type" entry
                // can be looked up.
                var request = MessagePackSerializer.Deserialize<object>(body, ContractlessStandardResolver.Options) as IDictionary;
                byte[] answer;
                // Requests to other paths, and bodies that are not maps, get -1.
                long type = path == "/api1/as/pack" && request != null ? Convert.ToInt64(request["type"]) : -1;
                // Tests add answers while the server loop runs on a pool thread, so each access to
                // the map is locked.
                lock (answers) answers.TryGetValue(type, out answer);
                if (answer != null) return answer;
                // The request is posted to the same path on the base class's server, and its body
                // is returned.
                HttpResponseMessage forwarded = await client.PostAsync(standIn + path, new ByteArrayContent(body));
                return await forwarded.Content.ReadAsByteArrayAsync();
            });
        }

        public string Url { get { return front.Url; } }

        public void Answer(AbiRequestType type, object response)
        {
            var body = new MemoryStream();
            // Answers are written with GameDevWare's MsgPack without type information, as the
            // game's own responses are.
            MsgPack.Serialize(response, body, SerializationOptions.SuppressTypeInformation);
            // A later Answer for the same type replaces the earlier one.
            lock (answers) answers[(long)type] = body.ToArray();
        }

        public void Dispose()
        {
            // The front is closed before the client it forwards through.
            front.Dispose();
            client.Dispose();
        }
    }
}
