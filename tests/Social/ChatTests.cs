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
            return Object.FindObjectOfType<UIChannelManager>().publicChannels[0];
        }

        static void Type(UIChatChannel channel, string text)
        {
            channel.InputFieldChat.text = text;
            channel.InputFieldChat.onEndEdit.Invoke(text);
        }

        static string Shown(UIChatChannel channel)
        {
            return channel.mMessages.Count == 0 ? "" : ((UIMessageItem)channel.mMessages[channel.mMessages.Count - 1]).chatMessage.text;
        }

        [Fact]
        public void SwitchingToTheWorldTabReachesNoChatHeadButTheShownOnes()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Assert.Empty(Failures(() => world.OnToggleValueChange(true)));
        }

        [Fact]
        public void TheWorldTabHoldsAnotherPlayersLine()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Assert.True(EngineLoop.RunUntil(() => world.mMessages.Count > 0));
            var line = (UIMessageItem)world.mMessages[0];
            Assert.EndsWith("Anyone up for a match?", line.chatMessage.text);
            Assert.False(ChatHandler.Instance.IsItMe(line.info));
        }

        [Fact]
        public void AMessageTypedInTheWorldTabComesBackIntoThatTab()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Assert.Equal("World", world.channelInfo.channelName);

            Type(world, "hello there");
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("hello there")));
            Assert.True(ChatHandler.Instance.IsItMe(world.mMessages[world.mMessages.Count - 1].info));
        }

        [Fact]
        public void ASecondMessageWithinThreeSecondsIsRefusedAndGoesThroughAfter()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Type(world, "first line");
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("first line")));

            Type(world, "second line");
            Assert.Same(SingletonPopup<DialogConfirm>.Instance, PopupManager.Instance.popupStacks.Peek());
            Frames(60);
            Assert.EndsWith("first line", Shown(world));

            Frames(2 * 60 + 5);
            Type(world, "second line");
            Assert.True(EngineLoop.RunUntil(() => Shown(world).EndsWith("first line\nsecond line")));
        }
    }
}
