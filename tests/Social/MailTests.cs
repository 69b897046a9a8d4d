/*
 * Checks Home's unread mail badge. The badge stays hidden when the server reports nothing unread.
 * With 80 inbox plus 25 global unread (105), it shows "99+".
 */
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    public class MailTests : ServerTest
    {
        [Fact]
        public void TheUnreadBadgeIsHiddenWithNothingUnreadAndShows99PlusAboveNinetyNine()
        {
            ComeHome();
            MailHome home = Object.FindObjectOfType<MailHome>();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/mihawk/pack CountUnreadInboxRequest")));
            Frames(2);
            Assert.False(home.ojNoti.activeSelf);

            using (Answer(new CountUnreadInboxResponse { unreadInbox = 80, unreadGlobal = 25 }))
            {
                // Reloading Home makes a new MailHome ask for the count again while the overriding
                // answer is in force.
                UnityEngine.SceneManagement.SceneManager.LoadScene("Home");
                MailHome other = null;
                // The new MailHome is captured inside the predicate for the assert that follows.
                Assert.True(EngineLoop.RunUntil(() => (other = Object.FindObjectOfType<MailHome>()) != null && other.countMailUnRead.text == "99+"));
                Assert.True(other.ojNoti.activeSelf);
            }
        }
    }
}
