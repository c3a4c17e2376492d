using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
using Match3Museum.Popup;
using Match3;
using UnityEngine;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class EventTests : IClassFixture<ServerFixture>
    {
        private readonly string _folder = Game.NewSaveFolder();
        private readonly DiContainer _container;
        private readonly IMatch3LevelManager _levelManager;
        private GameResultType? _result;
        private DontGiveUpWindow _dontGiveUp;
        private string _dontGiveUpText;

        public EventTests()
        {
            _container = Game.Start(_folder).Container;
            _levelManager = _container.Resolve<IMatch3LevelManager>();
            _levelManager.BeforeMetaGameFinished += (sender, e) => _result = e.SomeFirstObject;
        }

        private void PlayLevel(int seed)
        {
            Random.InitState(seed);
            Game.ClickHud("_startMatch3Button");
            var workers = _container.Resolve<IWorkersManager>();
            var field = _container.Resolve<IFieldManager>();
            while (_result == null)
            {
                Program.RunUntil(() => !workers.IsBusy && !field.LastMovedState, 600);
                var window = Object.FindObjectOfType<DontGiveUpWindow>();
                if (window != null)
                {
                    _dontGiveUp = window;
                    _dontGiveUpText = window.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true).FirstOrDefault(t => t.name == "_currencyCount")?.text;
                    window.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_closeButton").onClick.Invoke();
                }
                else if (_levelManager.LevelStarted && _levelManager.CountTurns > 0 && !_container.Resolve<IMatch3ObjectivesManager>().IsAllObjectivesDone)
                {
                    var hint = _container.Resolve<ITurnFinder>().FindMoves().DataHelp;
                    _container.Resolve<ISwapItemsManager>().ProcessSwap(hint.from.Index, hint.to.Index);
                }
                EngineLoop.Frame();
            }
        }

        [Theory]
        [InlineData(1, GameResultType.Win, 10)]
        [InlineData(14, GameResultType.OutOfMoves, 0)]
        public void AValentine2019LevelPaysItsHeartsOnlyWhenWonAndItsDontGiveUpWindowShowsThem(int seed, GameResultType result, int hearts)
        {
            var mechanics = _container.Resolve<IPoolManager>().Create<BaseActivatedM3Mechanics>("Match3/configs/Valentine2019MechanicsConfig", "m3_reward_valentine2019");
            mechanics.Enable();
            var wallet = _container.Resolve<IPlayerWallet>();

            PlayLevel(seed);

            Assert.Equal(result, _result);
            Program.RunUntil(() => wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019) == hearts, 600);
            Assert.Equal(hearts, wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019));
            Assert.Equal(result == GameResultType.Win ? null : "10", _dontGiveUpText);
            Assert.True(result == GameResultType.Win || _dontGiveUp is DontGiveUpWindowValentine2019);
        }
            private const string RestorationId = "museum_lobby_thinker_restoration";
        private static readonly CelebrationTypeInfo Thinker = new CelebrationTypeInfo(CelebrationType.Restoration, "museum_lobby_thinker");

        private static IRestorationCounter AddRestoration(DiContainer container)
        {
            var counter = container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>().GetRestorationByTag(new Tag(RestorationId)).Counter;
            return counter;
        }

        [Theory]
        [InlineData("{\"" + RestorationId + "_stored_params\": {\"levels_count\": 5}, \"" + RestorationId + "_current_progress\": 2}")]
        [InlineData("{\"flow_blocks\": {\"variables\": [{\"n\": \"poseidon_2018_levels_completed\", \"v\": \"2\"}]}, \"poseidon_restoration_current_progress\": 2}")]
        public void AnOldSavesRestorationComesBackWithItsProgressAndTheEventsListsTargetForAnEventNotStarted(string save)
        {
            var folder = Game.NewSaveFolder(true);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "save.json"), save);
            var context = Game.Load(folder);
            var counter = AddRestoration(context.Container);
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));
            Program.RunUntil(() => counter.Target == 3, 300);

            Assert.Equal(3, counter.Target);
            Assert.Equal(2, counter.CurrentProgress);
        }

        [Fact]
        public void TheRestorationsEndWindowTellsWhetherTheObjectWasRestored()
        {
            var counter = AddRestoration(_container);
            counter.SetTarget(1);
            counter.Increase();
            _container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>().ActivateInteractiveRestoration(new Tag(RestorationId));
            var uiManager = _container.Resolve<IUIManager>();

            uiManager.CreateWindow(LogicAtomWindow.RESTORATION_FINISHED_WINDOW, new System.Collections.Generic.Dictionary<TypeOfParam, object>
                { { TypeOfParam.Action, Thinker }, { TypeOfParam.Celebration, RestorationId } });

            var view = Object.FindObjectOfType<PoseidonRestorationCelebrationFinishedWindow>();
            Assert.Equal("museum_lobby_thinker", view.CelebrationSubType);
            Assert.True(view.transform.Find("_successPart").gameObject.activeSelf);
            view.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_closeButton").onClick.Invoke();
            Assert.Null(uiManager.GetWindow(LogicAtomWindow.RESTORATION_FINISHED_WINDOW));
        }

        [Fact]
        public void AJurassicBonusLevelIsOfferedOncePaysItsEggsAndTheMainChainGoesOn()
        {
            var mechanics = _container.Resolve<IPoolManager>().Create<EventBonusMechanics>("Match3/configs/DinoMechanicsConfig", "jurassic_hall_test", "dino_level_",
                LevelChainType.BonusDino, "dino_bonus_level_counter_test", "dino_bonus_level_given_test", "m3_reward_dino");
            mechanics.Enable();
            Assert.Equal(LevelChainType.BonusDino, _container.Resolve<ILevelInfoHolder>().LevelChainType);

            PlayLevel(1);

            Assert.Equal(GameResultType.Win, _result);
            var wallet = _container.Resolve<IPlayerWallet>();
            Program.RunUntil(() => wallet.GetAmountByCurrency(CurrencyItemType.DinoEggs) == 30, 600);
            Assert.Equal(30, wallet.GetAmountByCurrency(CurrencyItemType.DinoEggs));
            Assert.Equal(LevelChainType.Main, _container.Resolve<ILevelInfoHolder>().LevelChainType);
            Assert.Equal(3, mechanics.LevelsLeftToActivateBonus);
        }
            [Fact]
        public void TheAddBatsWindowOpensFromItsTableAndItsGetButtonClosesItAfterItsAnimation()
        {
            var uiManager = _container.Resolve<IUIManager>();
            var window = (AddEventCurrencyWindowController)uiManager.CreateWindow(LogicAtomWindow.ADD_BATS_WINDOW);
            var clicked = false;
            window.GetStarsClicked += (sender, e) => clicked = true;

            Object.FindObjectOfType<AddEventCurrencyWindow>().GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_getStarsButton").onClick.Invoke();
            Program.RunUntil(() => clicked, 120);

            Assert.True(clicked);
            Assert.Null(uiManager.GetWindow(LogicAtomWindow.ADD_BATS_WINDOW));
        }
            [Fact]
        public void TheRestorationWindowShowsItsProgressAndItsPlayButtonStartsALevel()
        {
            var counter = AddRestoration(_container);
            counter.SetTarget(4);
            counter.Increase();
            _container.Resolve<Assets.scripts.Common.States.ICelebrationTagManager>().AddTag(Thinker, TagNames.Timer, new Tag(RestorationId));
            _container.Resolve<IComplexTimersStorage>().RegisterTimer(new Tag(RestorationId));
            _container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>().ActivateInteractiveRestoration(new Tag(RestorationId));
            var uiManager = _container.Resolve<IUIManager>();

            uiManager.CreateWindow(LogicAtomWindow.POSEIDON_RESTORATION_WINDOW);
            var view = Object.FindObjectOfType<RestorationCelebrationWindow>();
            Assert.Equal(0.25f, view.transform.Find("_progressImage").GetComponent<UnityEngine.UI.Image>().fillAmount);
            view.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "_playButton").onClick.Invoke();
            Program.RunUntil(() => _levelManager.LevelStarted, 300);

            Assert.Null(uiManager.GetWindow(LogicAtomWindow.POSEIDON_RESTORATION_WINDOW));
            Assert.True(_levelManager.LevelStarted);
        }
        }
}
