using ABIPlugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Social
{
    public class ChatTests : EngineTest
    {
        static T Inactive<T>(Transform parent = null) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        static UIChatChannel Channel(UIMessageItem bubble)
        {
            var channel = Inactive<UIChatChannel>();
            channel.InputFieldChat = Inactive<InputField>(channel.transform);
            channel.myChatMessage = channel.optChatMessage = bubble;
            return channel;
        }

        static UIChatChannel OpenChatAndGetWorldTab()
        {
            UIChatChannel world = null;
            SceneTable.Register("Chat", () =>
            {
                var bubble = Inactive<UIMessageItem>();
                bubble.chatMessage = Inactive<Text>(bubble.transform);
                bubble.gameObject.AddComponent<ContentScaler>();
                world = Channel(bubble);
                Inactive<UIChannelManager>().publicChannels = new[] { world, Channel(bubble) };
                Inactive<UIFriendManager>();
                Inactive<ChatPanelManager>().showButton = Inactive<Button>();
            });
            SceneManager.LoadScene("Chat");
            Localization.LocalizationManager words = Localization.LocalizationManager.Instance; // started by the first scene in the game
            ChatPanelManager panel = null;
            EngineLoop.RunUntil(() => (panel = Object.FindObjectOfType<ChatPanelManager>()) != null);
            panel.showButton.onClick.Invoke();
            Assert.True(panel.isShowed);
            return world;
        }

        static void Type(UIChatChannel channel, string text)
        {
            channel.InputFieldChat.text = text;
            channel.InputFieldChat.onEndEdit.Invoke(text);
        }

        static string Shown(UIChatChannel channel)
        {
            return channel.mMessages.Count == 0 ? null : ((UIMessageItem)channel.mMessages[channel.mMessages.Count - 1]).chatMessage.text;
        }

        [Fact]
        public void AMessageTypedInTheWorldTabComesBackIntoThatTab()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Assert.Equal("World", world.channelInfo.channelName);

            Type(world, "hello there");
            Assert.True(EngineLoop.RunUntil(() => Shown(world) == "hello there"));
            Assert.True(ChatHandler.Instance.IsItMe(world.mMessages[world.mMessages.Count - 1].info));
        }

        [Fact]
        public void ASecondMessageWithinThreeSecondsIsRefusedAndGoesThroughAfter()
        {
            UIChatChannel world = OpenChatAndGetWorldTab();
            Type(world, "first line");
            Assert.True(EngineLoop.RunUntil(() => Shown(world) == "first line"));

            Type(world, "second line");
            Assert.Same(SingletonPopup<DialogConfirm>.Instance, PopupManager.Instance.popupStacks.Peek());
            Frames(60);
            Assert.Equal("first line", Shown(world));

            Frames(2 * 60 + 5);
            Type(world, "second line");
            Assert.True(EngineLoop.RunUntil(() => Shown(world) == "first line\nsecond line"));
        }
    }
}
