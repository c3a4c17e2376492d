/*
 * Checks how the Lives currency is charged, refilled and capped, moving server time through the
 * shared fixture's ClockOffset. Each test starts a game in a fresh save folder through
 * StartWithLives, which puts Lives into the energy currency group so the energy services act on
 * them. MakeAMove waits for a settled board and then swaps a hinted pair. LoadServerTime waits for
 * a server time answer so that a clock shift is actually seen. The constructor resets the offset
 * because one fixture serves every test in the class.
 */
using System;
using System.Linq;
using Assets.scripts.Common.Bindings;
using Common;
using Match3;
using UnityEngine;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class LivesTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        /// <summary>
        /// xUnit builds a new instance for each test but shares the fixture, so resetting
        /// ClockOffset here stops a shift made by one test from leaking into the next.
        /// </summary>
        public LivesTests(ServerFixture server)
        {
            _server = server;
            _server.Server.ClockOffset = TimeSpan.Zero;
        }

        [Fact]
        public void ALifeIsChargedOnTheFirstMoveOfALevelAndRefillsAfterTheAccumulationTime()
        {
            var container = StartWithLives(Game.NewSaveFolder());
            var wallet = container.Resolve<IPlayerWallet>();
            var configs = container.Resolve<IConfigs>();
            // Filling to MaxEnergy makes the charge visible as exactly one below the cap.
            wallet.Add(CurrencyPack.FromItem(CurrencyItemType.Lives, configs.MaxEnergy));

            Game.ClickStart(container);
            MakeAMove(container);
            Assert.Equal(configs.MaxEnergy - 1, Lives(wallet));
            // A second move in the same level must not charge again, so the count stays at
            // MaxEnergy - 1.
            MakeAMove(container);
            Assert.Equal(configs.MaxEnergy - 1, Lives(wallet));

            // Moving the server clock forward by exactly one accumulation period should earn back
            // the one missing life. The client sees the shift only after LoadServerTime fetches
            // the time again.
            _server.Server.ClockOffset = TimeSpan.FromSeconds(configs.EnergyAccumulationTime);
            LoadServerTime(container.Resolve<IServerTimeLoader>());
            Program.RunUntil(() => Lives(wallet) == configs.MaxEnergy, Program.FrameLimit);
            Assert.Equal(configs.MaxEnergy, Lives(wallet));
        }

        [Fact]
        public void UnlimitedLivesHoldTheWalletAtTheCapUntilTheyExpire()
        {
            var container = StartWithLives(Game.NewSaveFolder());
            var wallet = container.Resolve<IPlayerWallet>();
            var maxEnergy = container.Resolve<IConfigs>().MaxEnergy;
            var energies = container.Resolve<IEnergiesManager>();
            // Starts with 2 lives, below the cap, so the unlimited reward's effect of raising the
            // wallet to MaxEnergy can be seen.
            wallet.Add(CurrencyPack.FromItem(CurrencyItemType.Lives, 2));

            energies.AddReward(new CurrencyItem(CurrencyItemType.UnlimitedLivesSeconds, 1), "test");
            Assert.Equal(maxEnergy, Lives(wallet));
            wallet.Spend(CurrencyPack.FromItem(CurrencyItemType.Lives, 1));
            Assert.Equal(maxEnergy, Lives(wallet));

            // After the one-second unlimited status ends, one spend gives maxEnergy - 1. That
            // shows the wallet stayed at the cap and did not drop back to the original 2.
            Program.RunUntil(() => !energies.Current.UnlimitedEnergyStatus, Program.FrameLimit);
            wallet.Spend(CurrencyPack.FromItem(CurrencyItemType.Lives, 1));
            Assert.Equal(maxEnergy - 1, Lives(wallet));
        }

        [Fact]
        public void AfterALongAbsenceLivesAreRefilledNoHigherThanTheMaximum()
        {
            var folder = Game.NewSaveFolder();
            var container = StartWithLives(folder);
            var saveManager = container.Resolve<ISaveManager>();
            // Activate, one frame, then Save write the one-life state into the folder that the
            // second start reloads.
            saveManager.Activate();
            container.Resolve<IPlayerWallet>().Add(CurrencyPack.FromItem(CurrencyItemType.Lives, 1));
            EngineLoop.Frame();
            saveManager.Save();

            // A 30-day jump would earn far more than the cap, so the reloaded wallet must equal
            // MaxEnergy and not exceed it.
            _server.Server.ClockOffset = TimeSpan.FromDays(30);
            container = StartWithLives(folder);
            EngineLoop.Frame();

            Assert.Equal(container.Resolve<IConfigs>().MaxEnergy, Lives(container.Resolve<IPlayerWallet>()));
        }

        /// <summary>
        /// Starting again on a folder already used reloads its save, which the long-absence test
        /// relies on.
        /// </summary>
        private static DiContainer StartWithLives(string folder)
        {
            var container = Game.Start(folder).Container;
            // The story game state binds the story's lives to the energy group.
            container.Resolve<ICurrencyBindings>().AddCurrencyToGroup(CurrencyGroups.Energy, CurrencyItemType.Lives, 0);
            return container;
        }

        private static int Lives(IPlayerWallet wallet) => wallet.GetAmountByCurrency(CurrencyItemType.Lives);

        private static void MakeAMove(DiContainer container)
        {
            var workers = container.Resolve<IWorkersManager>();
            var search = container.Resolve<IMatch3SearchHelper>();
            var slots = container.Resolve<ISlotsManager>();
            // Waits up to 300 frames until no worker is busy, no match is pending, and every slot
            // holds an item resting approximately at the slot's position. A swap made earlier
            // could land on a board that is still moving.
            Program.RunUntil(() => !workers.IsBusy && search.FindAll().Count == 0
                && slots.GetAllSlots(null).All(s => s.Item != null && s.Item.GameObject.transform.localPosition.Approximately(s.Position)), 300);
            var swapItemsManager = container.Resolve<ISwapItemsManager>();
            var swapped = false;
            // The handler is attached before the swap so the flag records that very swap.
            swapItemsManager.AfterSwap += (sender, e) => swapped = true;
            // The turn finder's DataHelp supplies a from/to slot pair, and their indices drive the
            // swap.
            var move = container.Resolve<ITurnFinder>().FindMoves().DataHelp;
            swapItemsManager.ProcessSwap(move.from.Index, move.to.Index);
            Program.RunUntil(() => swapped, Program.FrameLimit);
        }

        private static void LoadServerTime(IServerTimeLoader serverTime)
        {
            var answered = false;
            // Only the callback matters here. The returned time is ignored, and the loop below
            // waits for the answer.
            serverTime.GetServerTime(time => answered = true);
            Program.RunUntil(() => answered, Program.FrameLimit);
        }
    }
}
