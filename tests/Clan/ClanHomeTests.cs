using System;
using System.Collections.Generic;
using System.Linq;
using ABIPlugins;
using Clan;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Clan
{
    public class ClanHomeTests : ServerTest
    {
        // A player past level 20 with an id taps Home's clan button and comes to ClanHome.
        static void EnterClanHome()
        {
            // The id and name are stored before Home loads, so that every clan screen sees a known
            // player.
            PlayerPrefs.SetString("currentID", "player-1");
            PlayerPrefs.SetString("NameUser", "Ace");
            // These top-ups give the 150000 gold and 30 crystals that the later Balance checks
            // start from.
            Singleton<GoldInapp>.Instance.UpdateGold(150000, CollectGold.Campaign);
            Singleton<GoldInapp>.Instance.UpdateCrystal(30, CollectCrystal.Achievement);
            ComeHome(30).ClickClan();
            // The scene change is awaited frame by frame, then two more frames let ClanHome start
            // up.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanHome"));
            Frames(2);
        }

        // A screen of ClanHome, as its button opens it.
        static T Open<T>() where T : PopupClan
        {
            // Single throws unless exactly one popup of that type sits under ClanHomeManager. The
            // true argument includes inactive ones, which is how the screens wait.
            T popup = Object.FindObjectOfType<ClanHomeManager>().GetComponentsInChildren<T>(true).Single();
            popup.gameObject.SetActive(true);
            popup.Show();
            Frames(2);
            return popup;
        }

        [Fact]
        public void AClanIsCreatedFromClanHomeButNotWithAnEmptyName()
        {
            EnterClanHome();
            var create = Open<PopupCreatClan>();
            // With the name left empty, the refusal is shown in the dialog and no create request
            // reaches the server.
            create.btnCreat.onClick.Invoke();
            Assert.Equal("Clan txt68", Dialog);
            Assert.DoesNotContain("/api1/mihawk/pack CreateClanRequest", server.Served);

            create.clanName.text = "Stars";
            create.btnCreat.onClick.Invoke();
            // The create check waits until a second ReadClanInfoRequest has been served, and only
            // then looks for the CreateClanRequest.
            Assert.True(EngineLoop.RunUntil(() => server.Served.Count(s => s.EndsWith(" ReadClanInfoRequest")) == 2));
            Assert.Contains("/api1/mihawk/pack CreateClanRequest", server.Served);
        }
    
        // A player below level 20 has one required level to pick: neither the create nor the edit screen offers a higher one.
        [Fact]
        public void BelowLevel20TheCreateAndEditScreensOfferNoHigherRequiredLevel()
        {
            EnterClanHome();
            // Entering needs the level-30 player, so the level drops to 10 only afterwards, before
            // either screen is opened.
            DecodeData.Set(GAMESTATE.LEVEL, 10);
            Assert.False(Open<PopupCreatClan>().btnPhaiLevel.gameObject.activeSelf);

            var edit = Open<PopupEditClan>();
            // Lowering the required level ends at 0. At level 10 the raise button stays hidden on
            // the edit screen too.
            edit.btnTraiLevel.onClick.Invoke();
            Assert.Equal("0", edit.requirelevel.text);
            Assert.False(edit.btnPhaiLevel.gameObject.activeSelf);
        }

        // The donation's answer holds the clan (the server's records), so the clan keeps its name and gold, and its
        // expansion is then asked of the server.
        [Fact]
        public void ADonationPaysGoldAndACrystalKeepsTheClanAndTheClanIsThenExpanded()
        {
            EnterClanHome();
            var donate = Open<PopupDonate>();
            // One confirmed donation costs 10000 gold and one crystal, taking the balance from
            // 150000 and 30 to 140000 and 29.
            donate.Donate.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Dialog == "Success"));
            Assert.True(Balance(140000, 29));
            // The expected clan gold is 25000 formatted with N0, so the separators follow the
            // machine's culture, just as the game's own formatting does.
            Assert.Equal(25000.ToString("N0"), Object.FindObjectOfType<ClanHomeManager>().txtClanGold.text);
            Assert.Equal("Stars", Open<PopupEditClan>().clanName.text);

            var expand = Open<PopupExpandClan>();
            Assert.Equal("30", expand.currentMember.text);
            expand.btnExpand.onClick.Invoke();
            // As in the create test, two ReadClanInfoRequests are awaited before the expand
            // request is checked.
            Assert.True(EngineLoop.RunUntil(() => server.Served.Count(s => s.EndsWith(" ReadClanInfoRequest")) == 2));
            Assert.Contains("/api1/mihawk/pack ExpandClanSizeRequest", server.Served);
        }

        [Fact]
        public void TheClanMarketOpensWithItsPricesAndCountdown()
        {
            EnterClanHome();
            // The market is found inactive under ClanHomeManager and switched on directly, with no
            // Show call. Two frames then run its start-up.
            var market = Object.FindObjectOfType<ClanHomeManager>().GetComponentsInChildren<SpecialPackClanMarketManager>(true).Single();
            market.gameObject.SetActive(true);
            Frames(2);
            Assert.NotEqual("", market.ojPack2.pricePack.text);
            Assert.NotEqual("", market.ojPack3.pricePack.text);
            // The pattern accepts 09:59:50 to 09:59:59, so the countdown must have just begun. The
            // engine clock starts at zero in every test.
            Assert.Matches(@"^09:59:5\d$", market.txtTimeCountDown.text);
        }

        // The clan shop's tabs hold its rows (ExchangeIteClan): an owned skin's row is sold out, and the 500-gold row, once
        // confirmed, spends the member's clan gold on the server and pays the gold; declined, it buys nothing.
        [Fact]
        public void TheClanShopsTabsSwitchAnOwnedSkinIsSoldOutAndTheGoldRowPaysOnceConfirmed()
        {
            // Setting GAMESTATE.SKIN + 11 to 1 before entering gives the player an owned skin. Of
            // the first two skin rows, only the first is then marked sold out.
            DecodeData.Set(GAMESTATE.SKIN + 11, 1);
            EnterClanHome();
            var shop = Open<PopupShop>();
            shop.btnSkin.onClick.Invoke();
            // The skin button leaves only the second of the four tabs on.
            Assert.Equal(new[] { false, true, false, false }, shop.ListMarket.Select(tab => tab.activeSelf));
            ExchangeIteClan[] skins = shop.ListMarket[1].GetComponentsInChildren<ExchangeIteClan>();
            Assert.Equal(new[] { true, false }, skins.Take(2).Select(row => row.inActice.activeSelf));

            shop.btnOther.onClick.Invoke();
            // The first row of the fourth tab is the 500-gold row.
            ExchangeIteClan gold = shop.ListMarket[3].GetComponentsInChildren<ExchangeIteClan>()[0];
            gold.btnBuy.onClick.Invoke();
            // Declining is tried first. After ten frames, gold and crystals are still 150000 and
            // 30.
            DialogConfirm.Instance.OnClickNo();
            Frames(10);
            Assert.True(Balance(150000, 30));
            gold.btnBuy.onClick.Invoke();
            DialogConfirm.Instance.OnClickYes();
            // Confirming raises gold from 150000 to 150500 after exactly one
            // ConsumeClanGoldRequest, and the shop then shows 4900 clan gold.
            Assert.True(EngineLoop.RunUntil(() => Gold == 150500));
            Assert.Equal(1, server.Served.Count(s => s.EndsWith(" ConsumeClanGoldRequest")));
            Assert.Equal(4900.ToString("N0"), shop.txtMyClanGold.text);
        }

        // The server's clan (its records) is led by the player: its other members can be kicked or made leader.
        [Fact]
        public void TheClansMembersAreListedAndTheLeaderKicksOneAndHandsOverToAnother()
        {
            EnterClanHome();
            var members = Open<PopupTopMember>();
            List<ShowMemberInfor> rows = members.listMember.listMember;
            // Rows fill only once the server's member list arrives, so frames run until the third
            // row is on and named.
            Assert.True(EngineLoop.RunUntil(() => rows[2].gameObject.activeSelf && rows[2].name.text != ""));
            Assert.Equal(new[] { "Ace", "Mira", "Tomas" }, rows.Take(3).Select(r => r.name.text));
            // The first row is the player, the leader, and has no kick button. The other members'
            // rows offer both kick and transfer.
            Assert.False(rows[0].kich.gameObject.activeSelf);
            Assert.True(rows[1].kich.gameObject.activeSelf && rows[1].tranfer.gameObject.activeSelf);

            // Each leader action needs DialogConfirm's yes before its request is served.
            rows[2].kich.onClick.Invoke();
            DialogConfirm.Instance.OnClickYes();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack KickMemberRequest")));
            rows[1].tranfer.onClick.Invoke();
            DialogConfirm.Instance.OnClickYes();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack RelinquishLeaderRequest")));
        }

        // A member row opens that player's profile (the server's records): its PvP history lists their matches, and its
        // mail button sends them a mail.
        [Fact]
        public void AMembersRowOpensTheirProfileWithTheirPvPHistoryAndItsMailButtonSendsThemAMail()
        {
            EnterClanHome();
            List<ShowMemberInfor> rows = Open<PopupTopMember>().listMember.listMember;
            // The wait is for the name, since the row can be active before the server's data fills
            // it.
            Assert.True(EngineLoop.RunUntil(() => rows[1].name.text == "Mira"));
            rows[1].ClicKAvatar();
            var profile = SingletonPopup<UIFriendLeaderboard>.Instance;
            Assert.True(EngineLoop.RunUntil(() => profile.gameObject.activeSelf));
            Assert.Equal("Mira", profile.txtName.text);
            // The level text carries rich-text colour tags, and they are compared literally.
            Assert.Equal("Lv <color=Yellow>42</color>", profile.txtLevel.text);
            Frames(1);

            profile.btnHistoryPvP.onClick.Invoke();
            var history = SingletonPopup<UiUserPvPHistory>.Instance;
            Assert.True(EngineLoop.RunUntil(() => history.gameObject.activeSelf));
            // Only active rows are compared, so the unused ones left off in the list don't count.
            Assert.Equal(new[] { "Tomas", "Lena" }, history.listShow.Where(r => r.gameObject.activeSelf).Select(r => r.txtName.text));
            Frames(1);

            // A row's detail lists the match's players; the opponent's avatar opens their profile.
            history.listShow[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            var detail = SingletonPopup<UiDetailPvPHistory>.Instance;
            Assert.True(EngineLoop.RunUntil(() => detail.gameObject.activeSelf));
            Assert.Equal(new[] { "Mira", "Tomas" }, detail.listUser.Where(r => r.gameObject.activeSelf).Select(r => r.txtName.text));
            Frames(1);
            // asked holds the number of score requests so far, so the avatar press is shown to
            // send exactly one more.
            int asked = server.Served.Count(s => s.EndsWith(" GetUserScoreRequest"));
            detail.listUser[1].avatar.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Count(s => s.EndsWith(" GetUserScoreRequest")) == asked + 1));
            // The same profile instance must come back to the top of PopupManager's stack, not a
            // second copy.
            Assert.True(EngineLoop.RunUntil(() => PopupManager.Instance.popupStacks.Peek() == profile));
            detail.Close();
            history.Hide();

            profile.btnMail.onClick.Invoke();
            var send = SingletonPopup<PopupSentMail>.Instance;
            // The mail screen is addressed to the profile's player before anything is typed.
            Assert.Equal("Mira", send.txtTo.text);
            Frames(1);
            send.inputContent.text = "Team up?";
            send.btnSend.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack SendInboxRequest")));
        }

        [Fact]
        public void TheTopClansOfferAnotherClanToJoinAndTheEditScreenTheClansNameToChange()
        {
            EnterClanHome();
            var top = Open<PopupTopClan>();
            List<ShowClanInfor> rows = top.listClan.listClan;
            // Rows fill when the server's list arrives. Only two clans come back, so the third row
            // stays off.
            Assert.True(EngineLoop.RunUntil(() => rows[1].gameObject.activeSelf && rows[1].name.text != ""));
            Assert.Equal("Comets", rows[1].name.text);
            Assert.False(rows[2].gameObject.activeSelf);
            rows[1].JoinOrLeaveClan();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack AskJoinClanRequest")));

            var edit = Open<PopupEditClan>();
            Assert.Equal("Stars", edit.clanName.text);
            // The edit screen starts from the clan's current name, Stars, and the new name is
            // typed over it.
            edit.clanName.text = "Novas";
            edit.btnEdit.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack EditClanRequest")));
        }

        [Fact]
        public void TheClanBossIsJoinedAndShotDownInClanBossPlayAndItsDamageIsReportedOnTheWayBack()
        {
            EnterClanHome();
            // The clan boss button leads to ClanBossPlay, which joins the boss on the server and
            // must be Playing after three frames.
            Open<PopupClanFeature>().btnClanBoss.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanBossPlay"));
            Frames(3);
            Assert.Equal(GameManager.State.Playing, GameManager.state);
            Assert.Contains("/api1/mihawk/pack JoinClanBossRequest", server.Served);
            GameManager game = GameManager.Instance;
            Assert.True(game.isClanBoss && game.clanBoss.activeSelf);
            Assert.Equal(2000, game.clanBossController.maxHp); // the server's boss (its records)

            // The boss the scene holds (its rows), with the server's hp: a shield generator's fall leaves the other one and
            // the boss on; both down bring on the core, whose fall is the boss's, with no result; then the player falls.
            MGBossController boss = game.clanBossController;
            MGBaseModule left = boss.phase0Objs[0], right = boss.phase0Objs[1], core = boss.phase1Objs[0];
            // With 2000 hp, each generator takes 500 and the core takes 1000. That sums to the
            // 2000 that the HUD and the lose screen must show.
            left.TakeDame(500);
            Frames(1);
            // One generator down leaves the other one active and hittable, and the core stays off.
            Assert.True(left.isDead && right.gameObject.activeInHierarchy && right.hitBox.enabled);
            Assert.False(core.gameObject.activeSelf);
            right.TakeDame(500);
            Frames(1);
            Assert.True(core.gameObject.activeInHierarchy);
            core.TakeDame(1000);
            Frames(2);
            // The boss's fall only switches it off. The state stays Playing until the player is
            // hit.
            Assert.False(boss.gameObject.activeSelf);
            Assert.Equal(2000.ToString("N0"), Object.FindObjectOfType<DameInTurn>().txtTotalDame.text); // the HUD's damage text
            Assert.Equal(GameManager.State.Playing, GameManager.state);
            Player.Instance.TakeHit();

            UiLoseClanBoss lose = null;
            // The lose screen is awaited until its damage text is filled, then must match the
            // HUD's 2000. The damage report to the server follows, and Home leads back to
            // ClanHome.
            Assert.True(EngineLoop.RunUntil(() => (lose = Object.FindObjectOfType<UiLoseClanBoss>()) != null && lose.txtTotalDame.text != ""));
            Assert.Equal(2000.ToString("N0"), lose.txtTotalDame.text);
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack DamageClanBossRequest")));
            lose.Home.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanHome"));
        }

        // The clan's PvP match (the server's records) runs until 2031: its fight opens ClanFightHome against the other
        // clan, which stays open while the match's clock runs.
        [Fact]
        public void TheClansRunningPvPMatchOpensClanFightHomeAndStaysThere()
        {
            EnterClanHome();
            Open<PopupPvPClan>().fight.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanFightHome"));
            // 300 frames are run to show the scene stays on ClanFightHome while the match's clock
            // runs.
            Frames(5 * 60);
            Assert.Equal("ClanFightHome", ActiveScene);
            var fight = Object.FindObjectOfType<ClanPvPManager>();
            Assert.Equal("Comets", fight.opNameClan.text);
            // Only the shape hh:mm:ss is checked, since the remaining time moves with the clock.
            Assert.Matches(@"^\d\d:\d\d:\d\d$", fight.timeRemaing.text);
        }

        [Fact]
        public void TheClanTourOpensWithTheConfigReadOnTheWayIn()
        {
            EnterClanHome(); // the server's clan tour config (its records) is on
            var feature = Open<PopupClanFeature>();
            // The title is checked on the feature screen and again in ClanTour, so both read the
            // same config fetched on entry.
            Assert.Equal("Ongoing", feature.txtTitle.text);
            feature.btnClanTour.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanTour"));
            Frames(2);
            var tour = Object.FindObjectOfType<ClanTourManager>();
            Assert.Equal("Ongoing", tour.txtTitle.text);
            Assert.Equal(5000.ToString("N0"), tour.txtPrice.text);
        }
    
        [Fact]
        public void AnAidIsAskedThenTheClansAidsAreListedAndOneIsGiven()
        {
            EnterClanHome();
            var aid = SingletonPopup<PopupClanAid>.Instance;
            // Each aid row gets a type before Show: 1 for row 0, up to Count for the last row. Row
            // 4 therefore begs with type 5.
            for (int i = 0; i < aid.listBegClan.Count; i++) aid.listBegClan[i].type = (ClanAidType)(i + 1);
            aid.Show(0, 0);
            Frames(2);
            aid.listBegClan[4].btnBeg.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Dialog == "Want done"));
            Assert.Contains("/api1/mihawk/pack AskClanAidRequest", server.Served);

            // The scripted answer lists one aid from Bo asking for 1000 gold. Its point value of 5
            // is what the dialog shows after giving.
            var answer = new Dictionary<string, object>
            {
                { "status", 0 }, { "point", 5 },
                { "records", new[] { new Dictionary<string, object> { { "aidId", "aid-9" }, { "userId", "friend-2" }, { "name", "Bo" }, { "aidType", (int)ClanAidType._1000_GOLD } } } },
            };
            // Inside the block, the game's requests go to this scripted answer, so both the list
            // and the accept see it.
            using (Answer(answer))
            {
                aid.btnListAid.onClick.Invoke();
                var list = SingletonPopup<PopupListReqClanAid>.Instance;
                Assert.True(EngineLoop.RunUntil(() => list.gameObject.activeSelf && list.listAidPack[0].gameObject.activeSelf));
                Assert.Equal("Bo", list.listAidPack[0].name.text);
                Frames(1);
                list.listAidPack[0].btnAccept.onClick.Invoke();
                Assert.True(EngineLoop.RunUntil(() => Dialog == "Give done 5"));
            }
            // Over the whole test, asking and giving leave 148000 of the 150000 gold and all 30
            // crystals.
            Assert.True(Balance(148000, 30));
        }
    }
}
