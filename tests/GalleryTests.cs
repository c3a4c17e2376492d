/*
 * Plays the gallery through the booted game as a player would, then checks the models and views
 * behind it. The gallery is reached through its location command, HUD buttons, objective tasks,
 * wallet grants and a won match-3 level. Leaderboard checks run against the shared server fixture,
 * and one of them changes its league for a while. xUnit makes a new instance for every test, so
 * each test gets its own save folder and a freshly started game. The container comes from that
 * start. The two helpers at the end read the leaderboard's rows straight from the scene.
 */
using System.Linq;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Leaderboards;
using Assets.scripts.Common.Gallery.Floors;
using Assets.scripts.Common.Gallery.Flow;
using Assets.scripts.Common.Gallery.Visual;
using Assets.scripts.Common.Gallery.M3;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3;
using Match3Museum.Popup;
using TMPro;
using UnityEngine.UI;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class GalleryTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// A fresh folder for each test instance. The restart in the chest test reads back what
        /// this instance saved here.
        /// </summary>
        private readonly string _folder = Game.NewSaveFolder();
        private readonly DiContainer _container;
        private readonly ServerFixture _server;

        public GalleryTests(ServerFixture server)
        {
            _server = server;
            // Booting here, in the constructor, gives every test a started game whose services are
            // resolved from this container.
            _container = Game.Start(_folder).Container;
        }

        [Fact]
        public void TheGalleryOpensOnTheFirstFloorAndADragOfThePointerScrollsToItsNextRoom()
        {
            // Shows the gallery location directly, without going through the HUD, so the test
            // starts on the first floor's rooms.
            _container.Resolve<IPoolManager>().Create<ShowGalleryLocationCommand>().Do();

            // One view model per room of the open floor. Two textures named for floor 0 mean the
            // first floor holds two rooms.
            var rooms = _container.Resolve<IGalleryLocationController>().GetViewModels();
            Assert.Equal(new[] { "picture_0_0", "picture_0_1" }, rooms.Select(r => r.Picture.Sprite.texture.name));
            Assert.Equal(LogicAtomWindow.HUD, _container.Resolve<IUIManager>().GetTopWindow().TypeWindow);
            // The drag starts pressed at x 600 and moves left 40 pixels a frame. The loop's x runs
            // 560, 520, … 200, which is ten moves over ten frames, a 400-pixel drag in all.
            UnityEngine.Input.MovePointer(new UnityEngine.Vector3(600, 300), true);
            for (var x = 560; x >= 200; x -= 40)
            {
                UnityEngine.EngineLoop.Frame();
                UnityEngine.Input.MovePointer(new UnityEngine.Vector3(x, 300), true);
            }
            // Releasing the pointer at the end of the drag is what lets the scroll settle on a
            // room.
            UnityEngine.Input.MovePointer(new UnityEngine.Vector3(200, 300), false);
            // The condition is never true, so this runs the full 120 frames and gives the scroll
            // time to finish.
            Program.RunUntil(() => false, 120);
            // Room numbers start at 0, so 1 is the floor's second room.
            Assert.Equal(1, _container.Resolve<IGalleryPictureModel>().CurrentPictureNumber);
        }

        [Fact]
        public void AFinishedGalleryTaskTurnsOnItsInteractiveAndGivesTheTaskThatWaitedForIt()
        {
            var objectives = _container.Resolve<IObjectivesManager>();
            // Before the task is done, the follow-up objective is not current.
            Assert.Null(objectives.GetCurrentObjective("gallery_open_the_second_hall"));

            // A star and player level 1 are what this test gives before the gallery is opened and
            // its first task is done.
            _container.Resolve<IPlayerWallet>().Add(CurrencyPack.FromItem(CurrencyItemType.Stars, 1));
            _container.Resolve<IPlayerProgress>().PlayerLevel = 1;
            Game.ClickHud("_openGalleryButton");
            // Waits for the story-to-gallery transition to finish before the objective window is
            // used.
            Program.RunUntil(() => !_container.Resolve<INarrativeStatesController>().IsInProgress, Program.FrameLimit);
            Game.DoFirstTask();

            Assert.True(_container.Resolve<IGalleryInteractivesController>().IsEnabled(0, "gallery_lamp"));
            Assert.NotNull(objectives.GetCurrentObjective("gallery_open_the_second_hall"));
            // Finishing the task leaves floor 0 at 45.
            Assert.Equal(45, _container.Resolve<IFloorsProgress>().GetProgress(0));
        }

        [Fact]
        public void AChestsPiecesCompleteAPictureOfTheFloorWhichStaysCompleteAfterARestart()
        {
            // The gold chest is granted on the first boot. Everything below is read from a second
            // boot of the same folder, so only saved state counts.
            _container.Resolve<IPlayerWallet>().Add(CurrencyPack.FromItem(CurrencyItemType.GalleryM3ChestGold, 1), null, true);

            var loaded = Game.Start(_folder).Container;
            var pictures = loaded.Resolve<IPlayerGalleryPicturesController>();
            // The chest's pieces come to 3 on floor 0, and exactly one of the floor's two rooms
            // has its picture complete.
            Assert.Equal(3, pictures.GetCollectedPiecesCount(0, null));
            Assert.Equal(1, Enumerable.Range(0, 2).Count(room => pictures.IsPictureCollected(0, room)));
            Assert.Equal(35, loaded.Resolve<IFloorsProgress>().GetProgress(0));
        }

        [Fact]
        public void TheStartButtonOpensTheFloorsLevelWhoseWinPaysTheChestsPiecesAndTheScoreAndUnlocksTheNextFloor()
        {
            var levels = _container.Resolve<IGalleryLevelsController>();
            var levelManager = _container.Resolve<IMatch3LevelManager>();
            var unlocked = _container.Resolve<IUnlockedFloorsStorage>();
            string loaded = null;
            // Records the name of the level the downloader loads, to check that the start button
            // picks the floor's level.
            _container.Resolve<ILevelDownloadingManager>().AfterLevelLoaded += (sender, e) => loaded = e.Object2;
            // Puts the game in gallery mode and turns on the level, chest and score mechanics, as
            // opening the gallery would, so the start button plays a gallery level.
            _container.Resolve<INarrativeStatesModel>().SetType(NarrativeStateTypes.Gallery);
            _container.Resolve<IPoolManager>().Create<ShowGalleryLocationCommand>().Do();
            levels.Enable();
            _container.Resolve<IGalleryM3ChestMechanics>().Enable();
            _container.Resolve<IGalleryM3ScoreMechanics>().Enable();

            // A fixed seed makes the board, and so the chain of hints, the same on every run.
            UnityEngine.Random.InitState(1);
            Game.ClickStart(_container);
            Assert.Equal("gd_level_0001", loaded);
            Assert.False(unlocked.GetIsUnlocked(1));
            var turns = _container.Resolve<ITurnFinder>();
            // Each hint's swap is played and the board is let come to rest, until the level ends
            // or all its objectives are done.
            while (levelManager.LevelStarted && !_container.Resolve<IMatch3ObjectivesManager>().IsAllObjectivesDone)
            {
                var hint = turns.FindMoves().DataHelp;
                _container.Resolve<ISwapItemsManager>().ProcessSwap(hint.from.Index, hint.to.Index);
                Program.RunUntil(() => !_container.Resolve<IWorkersManager>().IsBusy && !_container.Resolve<IFieldManager>().LastMovedState, Program.FrameLimit);
            }
            var chest = Object.FindObjectOfType<Match3ChestUi>();
            // At the win, the chest's animator is in its close-and-fly state and the chest shows
            // exactly one "_gameObject".
            Assert.Equal(UnityEngine.Animator.StringToHash("Base Layer.gallery_rewards_close_fly"), chest.GetComponentInChildren<UnityEngine.Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash);
            Assert.Single(chest.GetComponentsInChildren<UnityEngine.Transform>(), t => t.name == "_gameObject");
            Program.RunUntil(() => Object.FindObjectOfType<WinWindow>()?.transform.Find("_continueButton").gameObject.activeSelf == true, Program.FrameLimit);
            // Sixty more frames after the continue button appears. The next line checks that the
            // chest window still waits for the continue click.
            Program.RunUntil(() => false, 60);
            Assert.Null(Object.FindObjectOfType<OpenChestWindow>());
            Game.Click(Object.FindObjectOfType<WinWindow>(), "_continueButton");
            Program.RunUntil(() => Object.FindObjectOfType<OpenChestWindow>() != null, Program.FrameLimit);

            Assert.NotNull(Object.FindObjectOfType<OpenChestWindow>());
            // After the win the floor's level goes from 1 to 2, the chest's 3 pieces are counted,
            // the floor's score total is 5, and floor 1 opens.
            Assert.Equal(2, levels.GetDataByFloor(0).PlayerLevel);
            Assert.Equal(3, _container.Resolve<IPlayerGalleryPicturesController>().GetCollectedPiecesCount(0, null));
            Assert.Equal(5, _container.Resolve<IGalleryLevelResults>().GetTotalResult(0));
            Assert.True(unlocked.GetIsUnlocked(1));
        }

        [Fact]
        public void TheRandomCompleteChainDrawsALevelWithinTheDrawnFloorsCount()
        {
            _container.Resolve<IGalleryLevelsController>().Enable();
            var chain = _container.Resolve<ILevelInfoHolder>().GetLevelChain(LevelChainType.GalleryCompleteRandom);
            var config = _container.Resolve<IGalleryLevelsConfig>();
            // Seed 3 fixes the 50 draws.
            UnityEngine.Random.InitState(3);
            for (var i = 0; i < 50; i++)
            {
                chain.CompleteLevel(LevelChainType.GalleryCompleteRandom, chain.LevelNumber);
                chain.ValidateLevelNumber();
                // FullLevelNumber reads "floor-level" with a one-based floor, so "2-4" gives floor
                // index 1. The drawn level must then lie between 1 and that floor's level count.
                var floor = int.Parse(chain.FullLevelNumber.Split('-')[0]) - 1;
                Assert.InRange(chain.LevelNumber, 1, config.GetFloorLevelsData(floor).LevelsCount);
            }
        }

        [Fact]
        public void ThePlayerJoinsTheLeaderboardUnderTheNameTheyTypeAndTheirGalleryScoreShowsOnIt()
        {
            var leaderboards = _container.Resolve<ILeaderboardsController>();
            // The gold chest gives the gallery score that later shows on the player's row as "19".
            _container.Resolve<IPlayerWallet>().Add(CurrencyPack.FromItem(CurrencyItemType.GalleryM3ChestGold, 1));
            _container.Resolve<IUIManager>().CreateWindow(LogicAtomWindow.GALLERY_LEADERBOARD);

            var nameView = Object.FindObjectOfType<GalleryLeaderboardNameWindow>();
            nameView.GetComponentInChildren<InputField>().text = "Ann";
            nameView.GetComponentInChildren<Button>().onClick.Invoke();
            // Joining goes through the server, so the frames run until the typed name appears on a
            // row.
            Program.RunUntil(() => PlankTexts().Contains("Ann"), Program.FrameLimit);

            Assert.True(leaderboards.IsJoined("leaderboard"));
            Assert.Equal("Ann", _container.Resolve<IPlayerNameHolder>().Name);
            Assert.Contains("19", PlankTexts());
        }

        [Fact]
        public void OnlyTheLeaderboardRowsOfPlacesWithAPrizeShowThePrizeButtonWhichShowsThatPrize()
        {
            Game.ClickHud("_openLeaderboardButton");
            Object.FindObjectOfType<GalleryLeaderboardNameWindow>().GetComponentInChildren<InputField>().text = "Ada";
            Game.Click(Object.FindObjectOfType<GalleryLeaderboardNameWindow>(), "_joinButton");
            Program.RunUntil(() => PlankTexts().Contains("Ada"), Program.FrameLimit);
            Assert.Contains("Ada", PlankTexts());
            // In league 0 no row offers a prize.
            Assert.Empty(PrizeButtons());
            Game.Click(Object.FindObjectOfType<GalleryLeaderboardWindow>(), "_closeButton");

            // The fixture's server is shared across this class's tests, so its league is put back
            // in the finally block even when an assertion fails.
            _server.Server.League = 1;
            try
            {
                Game.ClickHud("_openLeaderboardButton");
                Program.RunUntil(() => PrizeButtons().Length > 0, Program.FrameLimit);
                Assert.NotEmpty(PrizeButtons());
                Assert.All(PrizeButtons(), b =>
                {
                    // Every prize button sits in a row whose place reads "1". Its tip shows that
                    // place's prize, one line of 100 coins.
                    Assert.Equal("1", b.transform.parent.GetComponentInChildren<GalleryLeaderboardPlaceComponent>().GetComponentInChildren<TextMeshProUGUI>().text);
                    b.onClick.Invoke();
                    Assert.Equal("Coins x100\n", Object.FindObjectOfType<RewardTipsComponent>().GetComponentInChildren<TextMeshProUGUI>().text);
                });
            }
            finally
            {
                _server.Server.League = 0;
            }
        }

        [Fact]
        public void ALeaderboardCallForAUidReachesThatUidsBoard()
        {
            _container.Resolve<ISaveManager>().StartTransaction(new EmptyTransactionHolder());
            // The controller is built by hand for the two uids "first" and "second", so each call
            // can be checked to touch only the board it names.
            var leaderboards = _container.Instantiate<LeaderboardsController>((object)new[] { "first", "second" });
            leaderboards.Join("second", "Bob");
            Program.RunUntil(() => !leaderboards.IsUpdateInProgress, Program.FrameLimit);
            leaderboards.SetPlayerScore("second", 9);
            leaderboards.SetPlayerScore("first", 5);
            Program.RunUntil(() => !leaderboards.IsUpdateInProgress, Program.FrameLimit);
            // Updating only "second" must leave "first" empty, even though a score of 5 was set
            // for it.
            leaderboards.UpdateLeaderboardAsync("second");
            Program.RunUntil(() => !leaderboards.IsUpdateInProgress, Program.FrameLimit);

            Assert.False(leaderboards.IsJoined("first"));
            Assert.True(leaderboards.IsJoined("second"));
            Assert.Equal(9, leaderboards.GetLeaderboardData("second").Score);
            Assert.Equal(new[] { "Bob" }, leaderboards.GetLeaderboardData("second").CreateRecordsList().Select(r => r.Name));
            Assert.Equal(0, leaderboards.GetLeaderboardData("first").RecordsCount);
        }

        private static Button[] PrizeButtons()
        {
            // Leaves out the prize button of the row template "_prototypePlank", so that only real
            // rows count.
            return Object.FindObjectsOfType<Button>().Where(b => b.name == "_showRewardButton" && b.transform.parent.name != "_prototypePlank").ToArray();
        }

        private static string[] PlankTexts()
        {
            // Every text on every leaderboard row: names, places and scores together.
            return Object.FindObjectsOfType<GalleryLeaderboardPlankComponent>().SelectMany(p => p.GetComponentsInChildren<TextMeshProUGUI>()).Select(t => t.text).ToArray();
        }
    }
}
