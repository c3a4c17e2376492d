using System.Collections.Generic;
using Xunit;

namespace Match3Museum.Tests
{
    public class StartTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void StartRunsTheBootListAndHandsTheSavedStateToServicesInOrder()
        {
            // Load without booting, so every handler is in place before the boot raises its
            // events.
            var context = Game.Load(Game.NewSaveFolder());
            var initializator = context.Container.Resolve<IGameInitializator>();
            var order = new List<string>();
            initializator.BeforeOverwriteGameState += (s, e) => order.Add("before overwrite");
            initializator.UpdateGameStateFromRepositoryOrder0 += (s, e) => order.Add("order 0");
            initializator.UpdateGameStateFromRepositoryOrder1 += (s, e) => order.Add("order 1");
            initializator.UpdateGameStateFromRepository += (s, e) => order.Add("repository");
            initializator.UpdateGameState += (s, e) => order.Add("dictionary");
            initializator.AfterOverwriteGameState += (s, e) => order.Add("after overwrite");
            initializator.GameInitialized += (s, e) => order.Add("initialized");

            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            // Each stage must fire once, in this order, before GameInitialized.
            Assert.Equal(new[] { "before overwrite", "order 0", "order 1", "repository", "dictionary", "after overwrite", "initialized" }, order);
            // No update may still be in progress once booting ends.
            Assert.False(initializator.IsUpdateInProgress);
        }
    }
}
