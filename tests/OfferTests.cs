/*
 * Checks unlockable content, offer checks and the windows they open. Most tests start a game in a
 * fresh save folder. The restart tests reuse the folder through Game.Start or Game.Load plus
 * RunUntilBooted. Events are counted through handlers attached before the action. The checks come
 * from the check factory or a BaseChecksStorage created from the pool, and each check is named by
 * a string in CheckData.
 */
using System.Collections.Generic;
using Assets.scripts.Common.UnlockableContent;
using Common;
using Match3Museum.Popup;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class OfferTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void TheGalleryUnlocksByItsCheckFromTheEventsListAndStaysUnlockedAfterARestart()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            var unlockableContent = container.Resolve<IUnlockableContentManager>();
            Assert.False(unlockableContent.IsUnlocked(UnlockableContentTypes.Gallery));

            // Setting the level to 1 unlocks the gallery at once, without waiting a frame.
            container.Resolve<IPlayerProgress>().PlayerLevel = 1;
            Assert.True(unlockableContent.IsUnlocked(UnlockableContentTypes.Gallery));

            var fromSave = false;
            var context = Game.Load(folder);
            // The handler is attached before the loaded context boots, so an unlock raised while
            // the save is restored is caught. The |= keeps it true once any internal unlock
            // arrives.
            context.Container.Resolve<IUnlockableContentManager>().UnlockStateChanged += (s, e) => fromSave |= e.NextValue && e.ParamChangedReason == ParamChangedReason.Internal;
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            Assert.True(fromSave);
            Assert.True(context.Container.Resolve<IUnlockableContentManager>().IsUnlocked(UnlockableContentTypes.Gallery));
        }

        [Fact]
        public void AnOfferWhoseChecksPassIsShownOnceOverTheHudAndItsOkButtonTurnsNotificationsOn()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            var opened = 0;
            // Only openings of the global notifications window are counted.
            container.Resolve<IUIManager>().OpenWindowEvent += (s, e) => opened += e.SomeObject.TypeWindow == LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW ? 1 : 0;
            wallet.Add(CurrencyItemsHelper.FromCoins(4999));
            // With 4999 added coins the offer's checks fail, so no window opens within 30 frames.
            // The next single coin makes them pass.
            Program.RunUntil(() => opened > 0, 30);
            Assert.Equal(0, opened);

            wallet.Add(CurrencyItemsHelper.FromCoins(1));
            Program.RunUntil(() => opened > 0, Program.FrameLimit);
            Assert.Equal(1, opened);
            Assert.Equal("You have plenty of coins! Spend them on restoring the museum.", Object.FindObjectOfType<GlobalNotificationsWindow>().transform.Find("_description").GetComponent<Text>().text);
            // Pressing OK through onClick is what enables notifications in the player progress.
            Object.FindObjectOfType<GlobalNotificationsWindow>().transform.Find("_okButton").GetComponent<Button>().onClick.Invoke();
            Assert.True(container.Resolve<IPlayerProgress>().IsNotificationsEnabled);

            wallet.Add(CurrencyItemsHelper.FromCoins(100));
            // A further 100 coins over 60 frames opens nothing more, so the offer is shown once.
            Program.RunUntil(() => opened > 1, 60);
            Assert.Equal(1, opened);
        }

        [Fact]
        public void AChecksStorageReportsOnlyWhenItsOverallResultChanges()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var wallet = container.Resolve<IPlayerWallet>();
            // The unknown third check does not stop the storage from passing, as the IsPassed
            // assertion below shows.
            var storage = container.Resolve<IPoolManager>().Create<BaseChecksStorage>("test", new List<CheckData>
            {
                new CheckData { name = "level", compare = "GreaterThanOrEquals", value = 0 },
                new CheckData { name = "money", compare = "GreaterThanOrEquals", value = 10 },
                new CheckData { name = "no_such_check" }
            });
            var flips = 0;
            storage.PassedStateChanged += (s, e) => flips++;
            storage.Subscribe();

            // Trace: at 5 coins the level check passes (0 or more) but money fails (under 10), so
            // there is no flip. At 10 the whole result passes, which is flip 1. At 15 it is still
            // passing, so there is no flip. Spending 10 leaves 5, which fails again and is flip 2.
            wallet.Add(CurrencyItemsHelper.FromCoins(5));
            Assert.Equal(0, flips);
            wallet.Add(CurrencyItemsHelper.FromCoins(5));
            wallet.Add(CurrencyItemsHelper.FromCoins(5));
            Assert.Equal(1, flips);
            Assert.True(storage.IsPassed);
            wallet.Spend(CurrencyItemsHelper.FromCoins(10));
            Assert.Equal(2, flips);
        }

        [Fact]
        public void TimeAfterPurchasePassesOnceTheSecondsSinceTheLastPaidPurchaseReachItsValueAndThatTimeIsSaved()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            container.Resolve<ISaveManager>().Activate();
            var shop = container.Resolve<IShopManager>();
            // The next purchase is made as a paid one, so it sets the time of the last paid
            // purchase.
            UnityPurchasing.PayNextPurchase();
            shop.Purchase(shop.FindItemWithProductId("archeologist_pack"));
            var check = container.Resolve<ICheckDataFactory>().CreateCheck(new CheckData { name = "time_after_purchase", compare = "GreaterThanOrEquals", value = 1 });
            var changed = false;
            check.Changed += (s, e) => changed = true;
            check.Subscribe();
            // Right after the purchase less than one second has passed, so the check fails until
            // its Changed event fires.
            Assert.False(check.Passed());

            changed = false;
            Program.RunUntil(() => changed, Program.FrameLimit);
            Assert.True(check.Passed());

            // A game restarted from the same folder still sees the purchase as less than an hour
            // old, so the purchase time was read from the save.
            var factory = Game.Start(folder).Container.Resolve<ICheckDataFactory>();
            Assert.False(factory.CreateCheck(new CheckData { name = "time_after_purchase", compare = "GreaterThanOrEquals", value = 3600 }).Passed());
        }

        [Fact]
        public void GoneOffersPassForAShownOfferWhoseWindowIsClosedAndGoneOrActiveOffersAlsoWhileItIsOpen()
        {
            var folder = Game.NewSaveFolder(true);
            // The save marks a tutorial scenario as finished and stores a time entry for the
            // "Update" offer, which makes that offer count as gone.
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "save.json"),
                "{\"tutorial_finished_scenarios\": [\"story_objectives_tutorial_scenario\"], \"notification_offers_time_info\": {\"Update\": \"636000000000000000\"}}");
            var container = Game.Start(folder).Container;
            var factory = container.Resolve<ICheckDataFactory>();
            var gone = factory.CreateCheck(new CheckData { name = "gone_offers", value = "Update" });
            var goneOrActive = factory.CreateCheck(new CheckData { name = "gone_or_active_offers", value = "Update" });
            Assert.True(gone.Passed());
            Assert.True(goneOrActive.Passed());
            // "EmptyLives" has no stored entry, so it is neither gone nor active.
            Assert.False(factory.CreateCheck(new CheckData { name = "gone_or_active_offers", value = "EmptyLives" }).Passed());

            // 5000 coins trigger the notifications window. While it is open the offer is active,
            // so it fails "gone" but still passes "gone or active".
            container.Resolve<IPlayerWallet>().Add(CurrencyItemsHelper.FromCoins(5000));
            Program.RunUntil(() => container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW) != null, Program.FrameLimit);

            Assert.False(gone.Passed());
            Assert.True(goneOrActive.Passed());
        }

        [Fact]
        public void ACheckNameTheFactoryDoesNotKnowGivesNull()
        {
            var factory = Game.Start(Game.NewSaveFolder()).Container.Resolve<ICheckDataFactory>();

            // An unknown name, a known-looking prefix with an unknown suffix, and an empty
            // CheckData all give null rather than throwing.
            Assert.Null(factory.CreateCheck(new CheckData { name = "no_such_check" }));
            Assert.Null(factory.CreateCheck(new CheckData { name = "last_start_time_no_such_event" }));
            Assert.Null(factory.CreateCheck(new CheckData()));
            Assert.IsType<LevelCheck>(factory.CreateCheck(new CheckData { name = "level" }));
        }
    }
}
