/*
 * Checks game-mode transitions. One test covers the app-loading condition during boot. The other
 * switches the states manager from Story to Gallery and back, checking map loading, the Gallery
 * bundle, gallery view models and the start-button controller at each step. Conditions are created
 * from the pool and told to StartListen before the change they watch, so the change is observed.
 * Each switch finishes over several frames, so the test waits until the narrative controller is no
 * longer in progress.
 */
using Assets.scripts.Common.Gallery.Visual;
using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions;
using Assets.scripts.Common.States;
using Assets.scripts.Common.States.Narrative;
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class ModeTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void TheAppLoadingConditionHoldsUntilTheBootListIsDone()
        {
            var context = Game.Load(Game.NewSaveFolder());
            // The condition listens before boot begins, so it is false first and flips once the
            // boot list completes.
            var condition = context.Container.Resolve<IPoolManager>().Create<AppLoadingFinishedCondition>();
            condition.StartListen();
            Assert.False(condition.CanExecute);

            // RunUntilBooted returns true only if boot finishes within the frame limit.
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            Assert.True(condition.CanExecute);
        }

        [Fact]
        public void TheGameStartsInTheStoryOnTheMapAndSwitchesToTheGalleryAndBack()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var states = container.Resolve<IStatesManager<GameStateTypes>>();
            var narrative = container.Resolve<INarrativeStatesController>();
            var map = container.Resolve<ILocationMap>();
            var buttons = container.Resolve<IStartM3ButtonsAggregator>();
            var resources = container.Resolve<IResourcesManager>();
            Assert.Equal(GameStateTypes.Story, states.CurrentState);
            Assert.True(map.IsLoaded());
            Assert.IsType<DefaultM3StartButtonController>(buttons.GetCurrentController());
            // The condition watches the "Gallery" bundle and is listening before the switch, so it
            // sees the load.
            var bundleLoaded = container.Resolve<IPoolManager>().Create<BundleLoadedCondition>("Gallery");
            bundleLoaded.StartListen();

            states.SetState(GameStateTypes.Gallery);
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Assert.False(map.IsLoaded());
            Assert.NotEmpty(container.Resolve<IGalleryLocationController>().GetViewModels());
            Assert.True(bundleLoaded.CanExecute);
            Assert.IsType<GalleryM3StartButtonController>(buttons.GetCurrentController());

            states.SetState(GameStateTypes.Story);
            Program.RunUntil(() => !narrative.IsInProgress, Program.FrameLimit);
            Assert.True(map.IsLoaded());
            // Returning to Story clears the gallery view models and unloads the Gallery bundle.
            Assert.Empty(container.Resolve<IGalleryLocationController>().GetViewModels());
            Assert.False(resources.IsBundleLoaded("Gallery"));
            Assert.IsType<DefaultM3StartButtonController>(buttons.GetCurrentController());
        }
    }
}
