/*
 * Checks the inbox and the mail form reached from Home. AskedForTheirName clears the player's id,
 * opens Home and taps the mail button, returning the name popup that appears and the MailHome for
 * later taps. The tests then name the player and list, read and delete server mails, sign in with
 * Facebook from the popup instead, skip the popup when an id is saved, and send mail, which is
 * held back when empty and reported when the recipient is unknown.
 */
using System.Collections.Generic;
using ABIPlugins;
using Clan;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Social
{
    public class InboxTests : ServerTest
    {
        // A player without an id taps Home's mail button, which asks for their name first.
        static UIInputName AskedForTheirName(out MailHome mail)
        {
            // With no id, the mail button asks for a name instead of opening the inbox.
            GAMESTATE.user_id = null;
            ComeHome();
            mail = Object.FindObjectOfType<MailHome>();
            mail.btnOpenMail.onClick.Invoke();
            var input = SingletonPopup<UIInputName>.Instance;
            Assert.True(input.gameObject.activeSelf);
            Frames(1);
            return input;
        }

        [Fact]
        public void APlayerWithoutAnIdNamesThemselvesThenTheInboxListsTheServersMailsOneReadAndDeleted()
        {
            UIInputName input = AskedForTheirName(out MailHome mail);
            input.inputName.text = "Ace1";
            input.btnOk.onClick.Invoke();
            // Confirming a name gives the player an id.
            Assert.False(string.IsNullOrEmpty(GAMESTATE.user_id));

            var box = SingletonPopup<PopupBoxInbox>.Instance; // the server's mails (its records)
            // The same button now opens the inbox because an id exists.
            mail.btnOpenMail.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => box.gameObject.activeSelf && box.listMessage[0].gameObject.activeSelf));
            OverViewMessage row = box.listMessage[0];
            Assert.Equal("Mira", row.from.text);
            // Two mails fill the first two rows and the third row stays hidden.
            Assert.True(box.listMessage[1].gameObject.activeSelf);
            Assert.False(box.listMessage[2].gameObject.activeSelf);
            Frames(1);

            // Opening a row's detail shows that mail's text in PopupOpenMail.
            row.btnDetail.onClick.Invoke();
            var open = SingletonPopup<PopupOpenMail>.Instance;
            Assert.True(EngineLoop.RunUntil(() => open.gameObject.activeSelf));
            Assert.Equal("Team up?", open.txtContent.text);

            row.btnDel.onClick.Invoke();
            // Deleting the mail hides its row.
            Assert.True(EngineLoop.RunUntil(() => !row.gameObject.activeSelf));
        }

        [Fact]
        public void ThePlayerWithoutAnIdSignsInWithFacebookFromTheNamePopupAndTheInboxOpens()
        {
            UIInputName input = AskedForTheirName(out MailHome mail);
            input.btnFacebook.onClick.Invoke();
            // The Facebook sign-in closes the name popup and takes the Facebook user id as the
            // player's id.
            Assert.True(EngineLoop.RunUntil(() => !input.gameObject.activeSelf));
            Assert.Equal(Facebook.Unity.AccessToken.CurrentAccessToken.UserId, GAMESTATE.user_id);

            mail.btnOpenMail.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => SingletonPopup<PopupBoxInbox>.Instance.gameObject.activeSelf));
        }

        [Fact]
        public void APlayerWithASavedIdOpensTheInboxWithoutBeingAskedTheirName()
        {
            GAMESTATE.user_id = null;
            PlayerPrefs.SetString("currentID", "player-1");
            ComeHome();
            Object.FindObjectOfType<MailHome>().btnOpenMail.onClick.Invoke();
            // Asserted at once: with a saved currentID, the inbox opens during the click and no
            // name is asked for.
            Assert.True(SingletonPopup<PopupBoxInbox>.Instance.gameObject.activeSelf);
            Assert.False(SingletonPopup<UIInputName>.Instance.gameObject.activeSelf);
            // The id is taken from the saved currentID.
            Assert.Equal("player-1", GAMESTATE.user_id);
        }

        // A profile's mail button opens the mail form addressed to that player.
        [Fact]
        public void AMailIsSentButNotEmptyNorToAnUnknownPlayer()
        {
            GAMESTATE.user_id = "player-1";
            ComeHome();
            var send = SingletonPopup<PopupSentMail>.Instance;
            // Opens the form for recipient "Bo" with id "friend-2".
            send.Show("Bo", "friend-2");
            Assert.True(send.gameObject.activeSelf);
            Assert.Equal("Bo", send.txtTo.text);
            Frames(1);

            send.btnSend.onClick.Invoke();
            Frames(5);
            // Sending with empty content makes no request, even after 5 frames.
            Assert.DoesNotContain("/api1/mihawk/pack SendInboxRequest", server.Served);

            send.inputContent.text = "Team up?";
            send.btnSend.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Dialog == "Success"));
            Assert.Contains("/api1/mihawk/pack SendInboxRequest", server.Served);

            send.Show("Nobody", "no-such-player");
            send.inputContent.text = "Still there?";
            // The server answers USER_NOT_FOUND for this send, which the form reports as "Player
            // not found".
            using (Answer(new SendInboxResponse { status = (int)ClanStt.USER_NOT_FOUND }))
            {
                send.btnSend.onClick.Invoke();
                Assert.True(EngineLoop.RunUntil(() => Dialog == "Player not found"));
            }
        }
    }
}
