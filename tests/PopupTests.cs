/*
 * Checks several popup flows: leaderboard reward and promotion windows, the gallery coming-soon
 * window, an event's add-currency window, and Escape during the don't-give-up window. The
 * constructor starts a new game for every test, because xUnit creates the class per test. Only the
 * server fixture is shared, and one test sets its League. The tests drive the UI by clicking named
 * buttons and read labels through Text.
 */
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3;
using Match3Museum.Popup;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class PopupTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;
        private readonly DiContainer _container;
        private readonly IUIManager _uiManager;

        public PopupTests(ServerFixture server)
        {
            _server = server;
            _container = Game.Start(Game.NewSaveFolder()).Container;
            _uiManager = _container.Resolve<IUIManager>();
        }

        private static string Text(Component view, string name)
        {
            // Inactive children are searched too, and First throws if no TextMeshProUGUI has the
            // given name.
            return view.GetComponentsInChildren<TextMeshProUGUI>(true).First(t => t.name == name).text;
        }

        [Fact]
        public void ALeaderboardPrizeShowsItsRewardsThenTheNewLeagueAndReachesTheWalletWhenThatCloses()
        {
            // With the server's league set to 2, the reward window names the second league and the
            // promotion window the third.
            _server.Server.League = 2;
            var wallet = _container.Resolve<IPlayerWallet>();
            var coins = wallet.GetAmountByCurrency(CurrencyItemType.Coins);
            Game.ClickHud("_openLeaderboardButton");
            var nameView = Object.FindObjectOfType<GalleryLeaderboardNameWindow>();
            nameView.GetComponentInChildren<InputField>().text = "Ann";
            Game.Click(nameView, "_joinButton");
            Program.RunUntil(() => Object.FindObjectOfType<RewardWindow>() != null, Program.FrameLimit);

            var rewards = Object.FindObjectOfType<RewardWindow>();
            Assert.Equal("100 Coins", Text(rewards, "_rewardsText"));
            Assert.Equal("Second league", Text(rewards, "_leagueNameText"));
            Game.Click(rewards, "_closeButton");
            var promotion = Object.FindObjectOfType<GalleryPromotionWindow>();
            Assert.Equal("Third league", Text(promotion, "_leagueNameText"));
            // The 100-coin prize has not reached the wallet while the promotion window is open. It
            // arrives only after that window closes.
            Assert.Equal(coins, wallet.GetAmountByCurrency(CurrencyItemType.Coins));
            Game.Click(promotion, "_closeButton");

            Assert.Equal(coins + 100, wallet.GetAmountByCurrency(CurrencyItemType.Coins));
            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.GALLERY_PROMOTION_WINDOW));
        }

        [Fact]
        public void TheComingSoonWindowOfAFinishedGalleryContinuesInTheGalleryOrGoesBackToTheMuseum()
        {
            var states = _container.Resolve<IStatesManager<GameStateTypes>>();
            // Level 1 unlocks the gallery so its HUD button can open it.
            _container.Resolve<IPlayerProgress>().PlayerLevel = 1;
            Game.ClickHud("_openGalleryButton");
            Program.RunUntil(() => !_container.Resolve<INarrativeStatesController>().IsInProgress, Program.FrameLimit);
            var objectives = _container.Resolve<IObjectivesManager>();
            // Finishing both hall objectives, adding pictures 1/0 and 1/1 and moving to floor 1
            // make the start button show the coming-soon window instead of a level.
            objectives.GetCurrentObjective("gallery_open_the_first_hall").FinishCurrentStage();
            objectives.GetCurrentObjective("gallery_open_the_second_hall").FinishCurrentStage();
            _container.Resolve<IPlayerGalleryPicturesController>().AddPicture(1, 0);
            _container.Resolve<IPlayerGalleryPicturesController>().AddPicture(1, 1);
            _container.Resolve<IGalleryFloorHolder>().CurrentFloor = 1;

            Game.ClickHud("_startMatch3Button");
            // Continue keeps the Gallery state, while back-to-museum switches to Story. Both close
            // the window.
            Game.Click(Object.FindObjectOfType<GalleryComingSoonWindow>(), "_continueGalleryButton");
            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.GALLERY_COMING_SOON_WINDOW));
            Assert.Equal(GameStateTypes.Gallery, states.CurrentState);
            Game.ClickHud("_startMatch3Button");
            Game.Click(Object.FindObjectOfType<GalleryComingSoonWindow>(), "_backToMuseumButton");

            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.GALLERY_COMING_SOON_WINDOW));
            Assert.Equal(GameStateTypes.Story, states.CurrentState);
        }

        [Fact]
        public void AnEventWindowsBuyButtonShortOfTheCurrencyOpensItsAddCurrencyWindowWhichCloses()
        {
            var valentine = new CelebrationTypeInfo(CelebrationType.Valentine2019, string.Empty);
            _container.Resolve<IPlayerProgress>().SetCurrentTask("objective_turn_on_the_lights", StoryChainType.Main);
            // Activates the Valentine purchasable items with Stars as their currency, so the
            // window's buy button can run short.
            _container.Resolve<IPoolManager>().Create<ActivatePurchasableItemsCommand>(StoryChainType.Main, valentine, "", "", CurrencyItemType.Stars).Do();
            _uiManager.CreateWindow(LogicAtomWindow.VALENTINE_2019_WINDOW);

            // Buying without enough currency opens the add-currency window, registered as
            // ADD_HEARTS_2019_WINDOW, on top.
            Game.Click(Object.FindObjectOfType<Valentine2019Window>(), "_buyItemButton");
            var add = Object.FindObjectOfType<AddEventCurrencyWindow>();
            Assert.Equal(LogicAtomWindow.ADD_HEARTS_2019_WINDOW, _uiManager.GetTopWindow().TypeWindow);
            Assert.StartsWith("AddStarsWindowHearts2019", add.name);
            Game.Click(add, "_closeButton");
            Program.RunUntil(() => _uiManager.GetWindow(LogicAtomWindow.ADD_HEARTS_2019_WINDOW) == null, 120);

            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.ADD_HEARTS_2019_WINDOW));
            // Unity's bool conversion of an Object is false once the object is destroyed, so this
            // checks that the window's object is gone.
            Assert.False(add);
        }

        [Fact]
        public void EscapeDuringTheDontGiveUpWindowGivesUpThroughItAndNotByClosingTheLevelsWindow()
        {
            var levelManager = _container.Resolve<IMatch3LevelManager>();
            GameResultType? result = null;
            levelManager.BeforeMetaGameFinished += (sender, e) => result = e.SomeFirstObject;
            // The fixed seed makes the board repeatable, so playing hints reaches the
            // don't-give-up window.
            UnityEngine.Random.InitState(14);
            Game.ClickStart(_container);
            while (Object.FindObjectOfType<DontGiveUpWindow>() == null)
            {
                Game.PlayHint(_container);
            }

            // Escape goes through the don't-give-up window. The level then ends with OutOfMoves,
            // and the window is gone.
            Input.PressKey(KeyCode.Escape);
            Program.RunUntil(() => result != null, 120);

            Assert.Null(Object.FindObjectOfType<DontGiveUpWindow>());
            Assert.Equal(GameResultType.OutOfMoves, result);
        }
    }
}
