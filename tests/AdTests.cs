/*
 * Drives rewarded ads against the server fixture and the static IronSource agent simulation. One
 * test configures the Jurassic hall event ad manager by tag. It then checks that the ad pays only
 * after the video completes, and that it stays unavailable until the server clock moves a day
 * ahead. The other test ends a level twice and expects the forced ad to pay only after the second.
 * Dispose sets the video unavailable after each test, because the agent outlives the test.
 */
using System;
using System.Collections.Generic;
using Assets.scripts._ipml.Ads;
using Assets.scripts.Common.Chains;
using Common;
using Match3Museum.Popup;
using Xunit;

namespace Match3Museum.Tests
{
    public class AdTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture _server;

        public AdTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ARewardedEventAdPaysOnlyOnceWatchedAndOncePerServerDay()
        {
            // The class fixture is shared, and this test leaves the clock a day ahead when it
            // ends, so the offset is reset first.
            _server.Server.ClockOffset = TimeSpan.Zero;
            IronSource.Agent.SetRewardedVideoAvailable(false);
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            var serverTime = container.Resolve<IServerTimeLoader>();
            var eggs = CurrencyItemType.DinoEggs;
            container.Resolve<INarrativeChainHolder>().SetCurrentChain(StoryChainType.JurassicHallEvent);

            var tag = new Tag("jurassic_hall_event_ad_manager");
            var ads = container.Resolve<IAdsAggregator>();
            // Keys are built from the lowercased currency name, so DinoEggs gives
            // max_dinoeggs_ad_rewards_count = 5 and dinoeggs_ad_reward_amount = 3, the amount
            // checked after the watch.
            ads.UpdateAdManager(tag, new Dictionary<string, object>
            {
                [$"max_{eggs.ToString().ToLower()}_ad_rewards_count"] = 5,
                [$"{eggs.ToString().ToLower()}_ad_reward_amount"] = 3
            });
            ads.ActivateAdManager(tag);
            var ad = ads.GetAdManager();
            // Server time is loaded first, so the false below is seen with the time known and only
            // the video missing.
            LoadServerTime(serverTime);
            Assert.False(ad.IsAdAvailable());

            IronSource.Agent.SetRewardedVideoAvailable(true);
            Program.RunUntil(ad.IsAdAvailable, Program.FrameLimit);
            Assert.True(ad.IsAdAvailable());
            ad.ShowAd();
            // The condition is never true, so this runs all 30 frames, giving a payment from
            // showing alone time to appear before the zero is checked.
            Program.RunUntil(() => false, 30);
            Assert.Equal(0, wallet.GetAmountByCurrency(eggs));

            IronSource.Agent.CompleteRewardedVideo();
            Assert.Equal(3, wallet.GetAmountByCurrency(eggs));
            Assert.False(ad.IsAdAvailable());

            _server.Server.ClockOffset = TimeSpan.FromDays(1);
            LoadServerTime(serverTime);
            Assert.True(ad.IsAdAvailable());
        }

        [Fact]
        public void EverySecondLevelEndShowsAForcedAdThatPaysAndThanksTheWatcher()
        {
            IronSource.Agent.SetRewardedVideoAvailable(true);
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            var levelManager = container.Resolve<Match3.IMatch3LevelManager>();
            var opened = new List<LogicAtomWindow>();
            container.Resolve<IUIManager>().OpenWindowEvent += (sender, e) => opened.Add(e.SomeObject.TypeWindow);

            for (var level = 1; level <= 2; level++)
            {
                container.Resolve<Match3.ILevelDownloadingManager>().LoadLevel("gd_level_0005");
                Program.RunUntil(() => !levelManager.LevelStarted, Program.FrameLimit);
                IronSource.Agent.CompleteRewardedVideo();
                // Only the second level end pays: 0 coins after the first, 25 after the second.
                Assert.Equal(level == 1 ? 0 : 25, wallet.GetCoinsAmount());
            }
            Program.RunUntil(() => opened.Contains(LogicAtomWindow.THANKS_FOR_WATCHING_WINDOW), Program.FrameLimit);

            Assert.Contains(LogicAtomWindow.THANKS_FOR_WATCHING_WINDOW, opened);
        }

        /// <summary>
        /// Asks for server time and runs frames until the callback fires; the time value itself is
        /// not used.
        /// </summary>
        private static void LoadServerTime(IServerTimeLoader serverTime)
        {
            var answered = false;
            serverTime.GetServerTime(time => answered = true);
            Program.RunUntil(() => answered, Program.FrameLimit);
        }

        public void Dispose()
        {
            IronSource.Agent.SetRewardedVideoAvailable(false);
        }
    }
}
