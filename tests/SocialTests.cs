using System;
using System.IO;
using GetSocialSdk.Core;
using Match3Museum.Popup;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class SocialTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void AFriendWhoJoinedThroughTheInviteBringsItsRewardToTheWallet()
        {
            var folder = Game.NewSaveFolder();
            // The save marks the objectives tutorial finished and sets the invite window status.
            File.WriteAllText(Path.Combine(folder, "save.json"), "{\"tutorial_finished_scenarios\": [\"story_objectives_tutorial_scenario\"], \"invite_friends_window_status\": true}");
            // The referred friend is added before Start, so the game sees it while starting.
            GetSocial.AddReferredUser("friend-1", "Ann", DateTime.UtcNow, "whatsapp");
            var container = Game.Start(folder).Container;
            var uiManager = container.Resolve<IUIManager>();
            // Coins are read before the reward, so the check below is exactly +50.
            var coins = container.Resolve<IPlayerWallet>().GetCoinsAmount();

            Program.RunUntil(() => uiManager.GetWindow(LogicAtomWindow.INVITE_FRIENDS_REWARD_WINDOW) != null, Program.FrameLimit);
            Assert.Equal(1, container.Resolve<IGetSocialManager>().GetNewInvitedFriendsAmount());
            // Presses the first Button found in the reward window.
            Object.FindObjectOfType<InviteFriendsRewardWindow>().GetComponentInChildren<Button>().onClick.Invoke();

            Assert.Equal(coins + 50, container.Resolve<IPlayerWallet>().GetCoinsAmount());
            // After payment, no reward may remain to be paid twice.
            Assert.False(container.Resolve<IGetSocialManager>().HasReward);
        }
    }
}
