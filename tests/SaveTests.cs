using System.Collections.Generic;
using System.IO;
using Assets.scripts._ipml.Audio.Music;
using Xunit;

namespace Match3Museum.Tests
{
    public class SaveTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void AValueSavedByAServiceIsBackAfterANewStartFromTheSameSave()
        {
            // Each start on the same folder shares one save.json, so the second Game.Start below
            // reads what this start wrote.
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            // Activate is called before the change. The value is expected back after a restart
            // without any explicit Save call.
            container.Resolve<ISaveManager>().Activate();
            container.Resolve<IMusicStorage>().AddMusic(BackgroundMusicTypes.Game, new BackgroundMusicInfo("museum_theme", 3));

            // A fresh container is built from the same folder. Key and priority must both survive,
            // not just the key.
            var music = Game.Start(folder).Container.Resolve<IMusicStorage>().GetCurrentMusic(BackgroundMusicTypes.Game);

            Assert.Equal("museum_theme", music.Key);
            Assert.Equal(3, music.Priority);
        }

        [Fact]
        public void WithNoSaveFileTheGameStartsNewAndTheBootEndsSavingTheStory()
        {
            var folder = Game.NewSaveFolder(true);
            var context = Game.Load(folder);
            IDataRepository loaded = null;
            // Subscribe before booting, because the repository is handed out while RunUntilBooted
            // runs.
            context.Container.Resolve<IGameInitializator>().UpdateGameStateFromRepository += (s, e) => loaded = e.SomeObject;

            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            Assert.NotNull(loaded);
            // With no save on disk, the repository handed to services is expected to hold no keys
            // at all.
            Assert.Empty(loaded.Keys);
            // The boot itself writes a save, whose first flowchart block is the story's opening
            // block.
            var block = context.Container.Resolve<ISaveManager>().Load().Get<FlowchartStateData>("flow_blocks").Blocks[0];
            Assert.Equal("chapter1_intro", block.Name);
        }

        [Fact]
        public void AnOldSavesCurrenciesMigrateIntoTheWalletOnceAndTheSaveWrittenAfterHoldsOnlyTheWallet()
        {
            var folder = Game.NewSaveFolder(true);
            var path = Path.Combine(folder, "save.json");
            // Old-format save with loose top-level currency keys. The tutorial key is there too,
            // as in the social test's save.
            File.WriteAllText(path, "{\"tutorial_finished_scenarios\": [\"story_objectives_tutorial_scenario\"], \"money\": 300, \"life\": 4, \"stars\": 2}");

            // Two starts: the first migrates, the second reads the rewritten save. The amounts
            // must stay 300/4/2 both times, never doubled.
            for (var start = 0; start < 2; start++)
            {
                var wallet = Game.Start(folder).Container.Resolve<IPlayerWallet>();

                Assert.Equal(300, wallet.GetAmountByCurrency(Common.CurrencyItemType.Coins));
                Assert.Equal(4, wallet.GetAmountByCurrency(Common.CurrencyItemType.Lives));
                Assert.Equal(2, wallet.GetAmountByCurrency(Common.CurrencyItemType.Stars));
                var save = (Dictionary<string, object>)Common.MiniJSON.jsonDecode(File.ReadAllText(path));
                Assert.Contains("player_wallet", save.Keys);
                Assert.DoesNotContain(save.Keys, k => k == "money" || k == "life" || k == "stars");
            }
        }

        [Fact]
        public void ASaveRequestedDuringATransactionHappensWhenTheLastOneStops()
        {
            var folder = Game.NewSaveFolder();
            var saveManager = Game.Start(folder).Container.Resolve<ISaveManager>();
            var path = Path.Combine(folder, "save.json");
            // Deleting the file lets File.Exists show whether a save was written.
            File.Delete(path);
            var first = new EmptyTransactionHolder();
            var second = new EmptyTransactionHolder();
            saveManager.StartTransaction(first);
            saveManager.StartTransaction(second);
            saveManager.Save();
            // Stopping only one of two open transactions must still hold the requested save back.
            saveManager.StopTransaction(first);
            Assert.False(File.Exists(path));

            saveManager.StopTransaction(second);
            Assert.True(File.Exists(path));
        }

        [Fact]
        public void AnUnreadableSaveFallsBackToItsBackupCopy()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            var saveManager = container.Resolve<ISaveManager>();
            saveManager.Activate();
            container.Resolve<IMusicStorage>().AddMusic(BackgroundMusicTypes.Main, new BackgroundMusicInfo("lobby", 1));
            // A full save is written before save.json is corrupted, so a backup copy holding
            // "lobby" exists.
            saveManager.Save(doCleanup: false);
            // A truncated JSON array, which cannot be parsed.
            File.WriteAllText(Path.Combine(folder, "save.json"), "{\"music\": [");

            var music = Game.Start(folder).Container.Resolve<IMusicStorage>().GetCurrentMusic(BackgroundMusicTypes.Main);

            Assert.Equal("lobby", music.Key);
        }
    }
}
