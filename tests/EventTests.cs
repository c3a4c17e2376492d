using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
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

        public EventTests()
        {
            _container = Game.Start(_folder).Container;
            _levelManager = _container.Resolve<IMatch3LevelManager>();
            _levelManager.BeforeMetaGameFinished += (sender, e) => _result = e.SomeFirstObject;
        }

        private void PlayLevel(int seed)
        {
            Random.InitState(seed);
            _container.Resolve<IPoolManager>().Create<DefaultM3StartButtonController>().HandleClick();
            var workers = _container.Resolve<IWorkersManager>();
            var field = _container.Resolve<IFieldManager>();
            while (_result == null)
            {
                Program.RunUntil(() => !workers.IsBusy && !field.LastMovedState, 600);
                var window = Object.FindObjectOfType<DontGiveUpWithMultiplierWindow>();
                if (window != null)
                {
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
        public void AValentine2019LevelPaysItsHeartsOnlyWhenWon(int seed, GameResultType result, int hearts)
        {
            var mechanics = _container.Resolve<IPoolManager>().Create<BaseActivatedM3Mechanics>("Match3/configs/Valentine2019MechanicsConfig", "m3_reward_valentine2019");
            mechanics.Enable();
            var wallet = _container.Resolve<IPlayerWallet>();

            PlayLevel(seed);

            Assert.Equal(result, _result);
            Program.RunUntil(() => wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019) == hearts, 600);
            Assert.Equal(hearts, wallet.GetAmountByCurrency(CurrencyItemType.Hearts2019));
        }
            [Fact]
        public void ARestorationReadsItsTargetFromTheMigratedKeyAndItsProgressComesBack()
        {
            const string id = "museum_lobby_thinker_restoration";
            var folder = Game.NewSaveFolder(true);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "save.json"),
                "{\"" + id + "_stored_params\": {\"levels_count\": 3}, \"" + id + "_current_progress\": 2}");
            var context = Game.Load(folder);
            var counter = context.Container.Resolve<IPoolManager>().Create<Assets.External.Match3.scripts._impl.CelebrationsManager.RestorationCounter>(id + "_current_progress", id + "_levels_completed");
            var aggregator = context.Container.Resolve<global::Common.RestorableInteractives.IRestorationsAggregator>();
            aggregator.AddInteractiveRestoration(new Assets.scripts.Common.RestorableInteractives.InteractiveRestoration(new Tag(id),
                new CelebrationTypeInfo(CelebrationType.Restoration, "museum_lobby_thinker"), InteractiveObjectsNames.museum_lobby_thinker, counter));
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            Assert.Equal(3, counter.Target);
            Assert.Equal(2, counter.CurrentProgress);
            Assert.False(counter.IsTargetReached);
        }
            [Fact]
        public void AJurassicBonusLevelIsOfferedOncePaysItsEggsAndTheMainChainGoesOn()
        {
            var mechanics = _container.Resolve<IPoolManager>().Create<EventBonusMechanics>("Match3/configs/DinoMechanicsConfig", "jurassic_hall", "dino_level_",
                LevelChainType.BonusDino, "dino_bonus_level_counter", "dino_bonus_level_given", "m3_reward_dino");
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
    }
}
