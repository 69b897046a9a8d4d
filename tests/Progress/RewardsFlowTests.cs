/*
 * Drives the reward screens end to end through their own buttons: daily and weekly quests, gift
 * codes, ship skins, spin rewards, and a gift-code request with no award. Each test reaches Home
 * with ComeHome, presses buttons with onClick.Invoke, and lets EngineLoop run frames until a scene
 * or state appears. It then checks Gold, PlayerPrefs, DecodeData or UI text. Open waits for a
 * named scene and a component in it, and EnterGiftCode walks the service popups to the gift-code
 * dialog. Labels are compared through Words, so the assertions follow whatever language the
 * localization manager has loaded.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progress
{
    public class RewardsFlowTests : ServerTest
    {
        /// <summary>
        /// Returns the localized text for a key, so a button label is checked against the same text
        /// the UI reads, not a fixed string.
        /// </summary>
        static string Words(string key) { return Localization.LocalizationManager.Instance.GetLocalizedValue(key); }

        static T Open<T>(string scene) where T : Component
        {
            T root = null;
            // The assignment sits inside the predicate, so root holds the component once the scene
            // name matches and a T exists; if RunUntil gives up, root is null and the caller fails
            // on it.
            EngineLoop.RunUntil(() => ActiveScene == scene && (root = UnityEngine.Object.FindObjectOfType<T>()) != null);
            // Gives the scene's startup code a few frames to fill its texts and lists before the
            // caller reads them.
            Frames(5);
            return root;
        }

        // Home's service button, the gift button of the service popup, and a code typed into the gift-code dialog.
        static UIDialogGiftCode EnterGiftCode(HomeController home)
        {
            home.btnService.onClick.Invoke();
            ABIPlugins.SingletonPopup<UIService>.Instance.btnGift.onClick.Invoke();
            ABIPlugins.SingletonPopup<UIFirstOpenGiftCode>.Instance.GiftCode();
            UIDialogGiftCode dialog = ABIPlugins.SingletonPopup<UIDialogGiftCode>.Instance;
            // The code is only typed in here; the caller sends it by calling checkcode.
            dialog._InputFiled.text = "SPACE2026";
            return dialog;
        }

        [Fact]
        public void ADailyQuestCompletedBySpinningIsClaimedOnceInDailyTask()
        {
            // One spin in stock, so the spin button has something to spend.
            PlayerPrefs.SetInt("NumSpin", 1);
            HomeController home = ComeHome(10);
            PlayerPrefs.SetInt("other_Quest", 30); // today's quest of the "other" kind is "spin once"
            DailyQuestManager.GetCurrentValue();
            home.btnSpin.onClick.Invoke();
            Frames(2);
            SpinController spin = ABIPlugins.SingletonPopup<SpinController>.Instance;
            spin.btnSpin.onClick.Invoke();
            EngineLoop.RunUntil(() => !home.isSpinning);
            // Quest 5 is the fifth row, listQuest[4], and its claim pref turns 1 once the spin has
            // finished.
            Assert.Equal(1, PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 5));

            home.btnDailyTask.onClick.Invoke();
            UIDailyQuest quests = Open<UIDailyQuest>("DailyTask");
            int gold = Gold;
            Assert.Equal(Words("btn_claim"), quests.listQuest[4].txtClaim.text);
            // Claiming twice must pay once: gold rises by 500, not 1000, and the row then reads
            // done.
            quests.ClickClaimItemQuest(5);
            quests.ClickClaimItemQuest(5);
            Assert.Equal(gold + 500, Gold);
            Assert.Equal(Words("btn_done"), quests.listQuest[4].txtClaim.text);
        }

        [Fact]
        public void AWeeklyQuestIsClaimedOnceAndTheNextOneBecomesCurrent()
        {
            HomeController home = ComeHome(10);
            // Starts the weekly period, then sets progress to 5, so the current quest shows 5/5
            // with its reward open.
            Singleton<ItemManager>.Instance.UpdateTimeWeekyQuest();
            Singleton<ItemManager>.Instance.SetItemWeekyQuest(5);
            home.btnSingleplayer.onClick.Invoke();
            UIChooseLevel choose = Open<UIChooseLevel>("ChoseLevel");
            Assert.Equal("5/5", choose.txtQuest.text);
            Assert.True(choose.rewardQuest.activeSelf);
            int gold = Gold;

            choose.btnClaimQuest.onClick.Invoke();
            // The reward result panel appearing marks the end of the claim, so Gold is read only
            // after it.
            Assert.True(EngineLoop.RunUntil(() => UIRewardAll.instance.uiRewardResult.activeInHierarchy));
            Assert.Equal(gold + 1000, Gold);
            // The claim pays 1000 and moves to quest 2, whose progress starts again at 0 of 10
            // with no reward shown.
            Assert.Equal(2, Singleton<ItemManager>.Instance.GetCurrentWeekyQuest());
            Assert.Equal("0/10", choose.txtQuest.text);
            Assert.False(choose.rewardQuest.activeSelf);
        }

        [Fact]
        public void AGiftCodesAwardIsCreditedOnceInTheGiftScene()
        {
            UIDialogGiftCode dialog = EnterGiftCode(ComeHome(10));
            int gold = Gold;
            dialog.checkcode(); // the server's award for the code (its records)
            ManagerGift gift = Open<ManagerGift>("Gift");
            Assert.Equal("Welcome", gift.Tit.text);
            Assert.Equal("5000", gift.data1[0].text);
            // Thirty frames let the gift scene credit the award before Gold is read.
            Frames(30);
            Assert.Equal(gold + 5000, Gold);

            // Home's gift button opens the gift scene again, with nothing more to credit.
            Singleton<WaitScene>.Instance.LoadScene("Home");
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            Frames(2);
            UnityEngine.Object.FindObjectOfType<Giftcontrol>().btnGift.onClick.Invoke();
            Open<ManagerGift>("Gift");
            // Reopening the scene credits nothing more, so the total stays at gold + 5000.
            Assert.Equal(gold + 5000, Gold);

            // A second code's award lists its own rows only.
            Singleton<WaitScene>.Instance.LoadScene("Home");
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            Frames(2);
            EnterGiftCode(UnityEngine.Object.FindObjectOfType<HomeController>()).checkcode();
            gift = Open<ManagerGift>("Gift");
            // The second row is empty, so no row of the first award is carried over, and the total
            // reaches gold + 10000.
            Assert.Equal(new[] { "5000", "" }, new[] { gift.data1[0].text, gift.data1[1].text });
            Frames(30);
            Assert.Equal(gold + 10000, Gold);
        }

        [Fact]
        public void AnOwnedSkinOfAStarterShipEquipsInUpgradeAndIsTheOneTheNextLevelPlays()
        {
            HomeController home = ComeHome(10);
            // Marks a skin of the second ship as owned; it is skin 2, the number SkinActive2 takes
            // below, while the next test reads SKIN + 2 + 1 for skin 1.
            DecodeData.Set(GAMESTATE.SKIN + 2 + 2, 1);
            home.btnUpgrade.onClick.Invoke();
            IconPickUpgrade upgrade = Open<IconPickUpgrade>("Upgrade");
            upgrade.spaceship2.onClick.Invoke();
            // The ship's skin pictures stay hidden until the skin panel is opened.
            Assert.False(upgrade.mgShipSkinCtrls[1].gameObject.activeInHierarchy); // the ship's pictures show with its skin panel
            upgrade.btnSkin.onClick.Invoke();
            SkinController skins = upgrade.skin2.GetComponent<SkinController>();
            Assert.True(skins.isActiveAndEnabled);
            Assert.True(upgrade.mgShipSkinCtrls[1].gameObject.activeInHierarchy);
            // Two presses of next reach the owned skin 2, so the button offers equip, not a price.
            skins.next.onClick.Invoke();
            skins.next.onClick.Invoke();
            Assert.Equal(Words("title_equip"), skins.txtBuy.text);
            Assert.True(skins.btnBuy.interactable);
            skins.btnBuy.onClick.Invoke();
            Assert.Equal(Words("title_inuse"), skins.txtBuy.text);
            Assert.Equal(2, PlayerPrefs.GetInt("SkinActive2"));

            skins.tryNow.onClick.Invoke();
            Player player = Open<Player>("Level");
            // The level flies ship type 1 with skin 2, the choices made in Upgrade, carried there
            // by ItemManager's static fields.
            Assert.Equal(1, player.GetTypeShip());
            Assert.Equal(2, ItemManager.indexSkinSpaceship2);
        }

        // A ship's skin on sale (skin 1, at 200 crystals) is refused without the crystals, then bought with them and worn.
        [Fact]
        public void ASkinOnSaleIsRefusedWithoutTheCrystalsThenBoughtWithThem()
        {
            ItemManager.skinTryNow = ItemManager.shipTryNow = 0; // as a new run of the program has them, whatever skin an earlier test tried
            HomeController home = ComeHome(10);
            // 199 crystals is one short of the 200 price, so the first buy is refused.
            Singleton<GoldInapp>.Instance.UpdateCrystal(199, CollectCrystal.Achievement);
            home.btnUpgrade.onClick.Invoke();
            IconPickUpgrade upgrade = Open<IconPickUpgrade>("Upgrade");
            upgrade.spaceship2.onClick.Invoke();
            upgrade.btnSkin.onClick.Invoke();
            SkinController skins = upgrade.skin2.GetComponent<SkinController>();
            skins.next.onClick.Invoke();
            Assert.Equal("200", skins.txtPrice.text);
            skins.btnBuy.onClick.Invoke();
            Assert.Equal(Words("msg_not_enough_crystal"), Dialog);
            DialogConfirm.Instance.OnClickNo();
            // Lets the refusal dialog close before the second buy opens a new one.
            Frames(30);

            // One more crystal makes exactly 200.
            Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.Achievement);
            skins.btnBuy.onClick.Invoke();
            Assert.Equal(Words("txt_do_you_buy_item"), Dialog);
            DialogConfirm.Instance.OnClickYes();
            Assert.True(EngineLoop.RunUntil(() => Dialog == Words("title_congratulation")));
            // With the balance below 1, all 200 crystals were spent; the skin is then owned and
            // worn.
            Assert.False(Singleton<GoldInapp>.Instance.CheckCrystal(1));
            Assert.Equal(1, DecodeData.Get(GAMESTATE.SKIN + 2 + 1, 0));
            Assert.Equal(1, PlayerPrefs.GetInt("SkinActive2"));
        }

        [Fact]
        public void AShipCardWonOnTheSpinIsPickedBeforeALevelAndIsTheShipThatFlies()
        {
            ItemManager.startShip = 0; // as a new run of the program has it, whatever ship an earlier test tried
            PlayerPrefs.SetInt("NumSpin", 1);
            HomeController home = ComeHome(10);
            home.btnSpin.onClick.Invoke();
            Frames(2);
            // A fixed seed makes the spin land on the same reward each run: one ship card, shown
            // as x1.
            UnityEngine.Random.InitState(3);
            ABIPlugins.SingletonPopup<SpinController>.Instance.btnSpin.onClick.Invoke();
            EngineLoop.RunUntil(() => !home.isSpinning);
            Assert.Equal("x1", UIRewardAll.instance.itemReward[0].txtValue.text);

            home.btnSingleplayer.onClick.Invoke();
            Open<UIChooseLevel>("ChoseLevel").listLevel[0].btnLevel.onClick.Invoke();
            UICustomItem prePlay = ABIPlugins.SingletonPopup<UICustomItem>.Instance;
            prePlay.ClickSpaceship();
            Frames(2);
            UIChooseSpaceship chooser = ABIPlugins.SingletonPopup<UIChooseSpaceship>.Instance;
            // The won card is found by its x1 count; Assert.Single then checks that no other ship
            // has a card.
            int won = Array.FindIndex(chooser.txtCountSpaceship, t => t.text == "x1");
            Assert.True(won >= 0);
            Assert.Single(chooser.txtCountSpaceship, t => t.text != "x0");
            chooser.btnSpaceship[won].onClick.Invoke();
            // Picking the ship spends its card, so its count drops to x0.
            Assert.Equal("x0", chooser.txtCountSpaceship[won].text);

            prePlay.PlayCampaign();
            // Card slots count from 0 while ship types count from 1, so slot won flies as type won
            // + 1.
            Assert.Equal(won + 1, Open<Player>("Level").GetTypeShip());
        }
    
        [Fact]
        public void AnUnfinishedDailyQuestsButtonLeadsToItsScreenAndPaysNothing()
        {
            HomeController home = ComeHome(10);
            home.btnDailyTask.onClick.Invoke();
            UIDailyQuest quests = Open<UIDailyQuest>("DailyTask");
            int gold = Gold;
            // The first quest isn't done, so its button reads go, not claim.
            Assert.Equal(Words("msg_go"), quests.listQuest[0].txtClaim.text);
            // Quest 1 is row 0; pressing it opens level select, pays nothing and leaves its claim
            // pref at 0.
            quests.ClickClaimItemQuest(1);
            Assert.NotNull(Open<UIChooseLevel>("ChoseLevel"));
            Assert.Equal(gold, Gold);
            Assert.Equal(0, PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 1));
        }

        [Fact]
        public void AGiftCodeWithoutAnAwardShowsTheErrorCreditsNothingAndTheNextCodeIsSent()
        {
            HomeController home = ComeHome(10);
            UIDialogGiftCode dialog = EnterGiftCode(home);
            int gold = Gold;
            // While the using block is open, the server answers with an empty UseGiftCodeResponse,
            // and the dialog shows its error text.
            using (Answer(new UseGiftCodeResponse()))
            {
                dialog.checkcode();
                Assert.True(EngineLoop.RunUntil(() => dialog.TextEr.activeSelf));
            }
            Frames(30);
            // Without an award the game stays on Home and never loads the gift scene.
            Assert.Equal("Home", ActiveScene);
            Assert.Equal(gold, Gold);

            // Closed and opened again, the dialog sends the next code.
            dialog.btnClose.onClick.Invoke();
            Frames(1);
            // Counts the gift-code requests served so far, so the reopened dialog must add exactly
            // one more.
            int sent = Array.FindAll(server.Served, s => s.EndsWith("UseGiftCodeRequest")).Length;
            EnterGiftCode(home).checkcode();
            Assert.True(EngineLoop.RunUntil(() => Array.FindAll(server.Served, s => s.EndsWith("UseGiftCodeRequest")).Length == sent + 1));
        }
    }
}
