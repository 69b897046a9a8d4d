/*
 * Exercises the chat panel: opening the World tab, other players' lines, private chats, emotions
 * and the wait between sends. OpenChatAndGetWorldTab reaches Home, opens the panel and returns the
 * first public channel. Type fills the input and fires onEndEdit to send, and Late writes another
 * player's line straight into the Firebase database. Last and Shown read a channel's newest
 * message item, which the tests poll with EngineLoop.RunUntil until the server's reply has
 * arrived.
 */
using ABIPlugins;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    public class ChatTests : ServerTest
    {
        static UIChatChannel OpenChatAndGetWorldTab()
        {
            ComeHome();
            ChatPanelManager panel = Object.FindObjectOfType<ChatPanelManager>();
            panel.showButton.onClick.Invoke();
            Assert.True(panel.isShowed);
            // The first public channel is World, as the channelName check below confirms.
            return Object.FindObjectOfType<UIChannelManager>().publicChannels[0];
        }

        static void Type(UIChatChannel channel, string text)
        {
            channel.InputFieldChat.text = text;
            // Setting the text alone sends nothing; firing onEndEdit with it is what sends the
            // line.
            channel.InputFieldChat.onEndEdit.Invoke(text);
        }

        // A line another player writes with a key from a clock behind this device's.
        static void Late(string path, string sender)
        {
            // The message field holds a JSON string of its own, with a fixed 09:01:00 AM time and
            // an empty fbId.
            var entry = new System.Collections.Generic.Dictionary<string, object>
            {
                { "sender", sender }, { "message", "{\"cmd\":\"Chat\",\"msg\":\"late line\",\"time\":\"09:01:00 AM\",\"fbId\":\"\"}" }
            };
            // Writes under a fixed key at chat/<path>, bypassing the game's own send; the write is
            // not awaited, so tests poll for the line.
            Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference("chat/" + path + "/0000000000000000002").SetValueAsync(entry);
        }

        static UIMessageItem Last(UIChatChannel channel)
        {
            // Null for an empty channel, so Shown falls back to an empty string while waiting.
            return channel.mMessages.Count == 0 ? null : (UIMessageItem)channel.mMessages[channel.mMessages.Count - 1];
        }

        static string Shown(UIChatChannel channel)
        {
            return Last(channel)?.chatMessage.text ?? "";
        }

        [Fact]
        public void SwitchingToTheWorldTabReachesNoChatHeadButTheShownOnes()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            // Failures gathers errors raised while the tab switches; none may occur.
            Assert.Empty(Failures(() => world.OnToggleValueChange(true)));
        }

        [Fact]
        public void TheWorldTabHoldsAnotherPlayersLine()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            // Waits for the first line from the server to load into the tab.
            Assert.True(EngineLoop.RunUntil(() => world.mMessages.Count > 0));
            var line = (UIMessageItem)world.mMessages[0];
            Assert.EndsWith("Anyone up for a match?", line.chatMessage.text);
            Assert.False(ChatHandler.Instance.IsItMe(line.info));
        }

        // Tapping another player's line opens a private chat with them (its tab and chat head), whose lines come back into
        // it; the chat head's add-friend makes them a friend.
        [Fact]
        public void AnotherPlayersLineOpensAPrivateChatWhoseLinesComeBack()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Assert.True(EngineLoop.RunUntil(() => world.mMessages.Count > 0));
            world.mMessages[0].OnAvatarClick();
            UIChannelManager channels = Object.FindObjectOfType<UIChannelManager>();
            var head = channels.chatHeadContent.GetChild(0).GetComponent<UIChatHeadItem>();
            Assert.Equal("Mira", head.nickNameText.text);

            UIChatChannel mira = channels.privateChannelParent.GetChild(0).GetComponent<UIChatChannel>();
            Type(mira, "hi Mira");
            Assert.True(EngineLoop.RunUntil(() => Shown(mira) == "hi Mira"));
            // The private path uses the id on this device's own sent line, so Mira's line lands in
            // the same chat.
            Late("private/" + Last(mira).info.id, "{\"id\":\"p2\",\"Nickname\":\"Mira\",\"fbId\":\"\"}"); // her line, keyed by a clock behind this device's
            Assert.True(EngineLoop.RunUntil(() => Shown(mira) == "late line"));
            head.OnAddFriendClick();
            Assert.True(ChatHandler.Instance.IsFriend(head.info));
            Assert.False(head.addFriendButton.activeSelf);
        }

        [Fact]
        public void AnEmotionTappedInTheWorldTabComesBackAsThatEmotion()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            world.emotionButton.onClick.Invoke();
            EmotionManager emotions = Object.FindObjectOfType<EmotionManager>();
            Assert.True(emotions.panel.activeSelf);

            emotions.emontionList[2].button.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Last(world) != null && Last(world).isEmotionMsg));
            // The same sprite object as the tapped emotion must come back, sent by this player.
            Assert.Same(emotions.emontionList[2].sprite, Last(world).emotion.sprite);
            Assert.True(ChatHandler.Instance.IsItMe(Last(world).info));
        }

        [Fact]
        public void AMessageTypedInTheWorldTabComesBackIntoThatTab()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Assert.Equal("World", world.channelInfo.channelName);

            Type(world, "hello there");
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("hello there")));
            Assert.True(ChatHandler.Instance.IsItMe(world.mMessages[world.mMessages.Count - 1].info));

            // Another player's line keyed by a clock behind this device's comes after it, and still shows.
            Late("channels/world", "{\"id\":\"p3\",\"Nickname\":\"Tao\",\"fbId\":\"\"}");
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("late line")));
        }

        [Fact]
        public void ASecondMessageWithinThreeSecondsIsRefusedAndGoesThroughAfter()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Type(world, "first line");
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("first line")));

            Type(world, "second line");
            // A second send within three seconds opens DialogConfirm on top of the popup stack and
            // sends nothing.
            Assert.Same(SingletonPopup<DialogConfirm>.Instance, PopupManager.Instance.popupStacks.Peek());
            Frames(60);
            Assert.EndsWith("first line", Shown(world));

            // These 125 frames, after the earlier 60, clear the three-second wait the test is
            // named for.
            Frames(2 * 60 + 5);
            Type(world, "second line");
            // The second line joins the same message item after a newline, so the text ends with
            // both lines.
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("first line\nsecond line")));
        }
    }
}
