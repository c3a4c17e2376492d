using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions;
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
            var condition = context.Container.Resolve<IPoolManager>().Create<AppLoadingFinishedCondition>();
            condition.StartListen();
            Assert.False(condition.CanExecute);

            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            Assert.True(condition.CanExecute);
        }

        [Fact]
        public void AModeBundleIsLoadedWhileItsRuleFitsAndUnloadedAfter()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var poolManager = container.Resolve<IPoolManager>();
            var model = container.Resolve<INarrativeStatesModel>();
            var condition = poolManager.Create<BundleLoadedCondition>("Gallery");
            condition.StartListen();

            model.SetType(NarrativeStateTypes.Gallery);
            poolManager.Create<LoadAppropriateCollectionsCommand>().Do();
            Assert.True(condition.CanExecute);

            model.SetType(NarrativeStateTypes.Story);
            poolManager.Create<UnloadUnusedResourcesCommand>().Do();
            Assert.False(container.Resolve<IResourcesManager>().IsBundleLoaded("Gallery"));
        }
    }
}
