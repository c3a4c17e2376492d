using System.Linq;
using Common;
using Fungus;
using Match3;
using UnityEngine;
using Xunit;
using Zenject;

namespace Match3Museum.Tests
{
    public class StoryTests : IClassFixture<ServerFixture>
    {
        private const string FirstObjective = "objective_turn_on_the_lights";

        /// <summary>
        /// The level's end is not in the build yet; a won level is completed in its chain, as the
        /// level holder does on a win.
        /// </summary>
        private static void WinLevel(DiContainer container)
        {
            var chain = container.Resolve<ILevelInfoHolder>().GetCurrentChain();
            chain.CompleteLevel(chain.LevelChainType, chain.LevelNumber);
        }

        [Fact]
        public void ABlocksCommandsRunInOrderAndTheBlockEndsAfterTheLast()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var flowchart = (Flowchart)container.Resolve<IFlowchart>();
            var block = new GameObject("parallel").AddComponent<Block>();
            // FromJsonOverwrite sets the serialized private field. Both commands share the id
            // "lamps", so the second completes what the first added.
            JsonUtility.FromJsonOverwrite("{\"_id\": \"lamps\"}", block.gameObject.AddComponent<AddParallelItemCommand>());
            JsonUtility.FromJsonOverwrite("{\"_id\": \"lamps\"}", block.gameObject.AddComponent<CompleteParallelItemCommand>());
            block.FlowChart = flowchart;

            // The asserts follow with no frames run, so both commands must finish within this
            // call.
            flowchart.ExecuteBlock(block);

            Assert.True(container.Resolve<IParallelsController>().IsParallelPassed("lamps"));
            Assert.False(block.IsExecuting);
            Assert.DoesNotContain(block, flowchart.GetExecutingBlocks());
        }

        [Fact]
        public void AStorySetsGracesIdleWhichPlaysEachPeriodWhileTheStoryRests()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var flowchart = (Flowchart)container.Resolve<IFlowchart>();
            // Waits for the story to rest before the idle block is run.
            Program.RunUntil(flowchart.IsInRestingState, Program.FrameLimit);
            var grace = (EntityController)container.Resolve<ICharactersManager>().GetCharacterByName("grace");
            var idles = new[] { "idle_look_around", "idle_stretch" };
            var idle = new GameObject("idle").AddComponent<Block>();
            JsonUtility.FromJsonOverwrite("{\"_characterName\": \"grace\", \"_idleUniqueId\": \"grace_waits\"}", idle.gameObject.AddComponent<UpdateIdleAnimationState>());
            // Never ends, so the idle block stays executing.
            idle.gameObject.AddComponent<NeverEndsCommand>();
            idle.FlowChart = flowchart;

            flowchart.ExecuteBlock(idle);

            // RunUntil returns the frames taken. An idle within 55–65 frames means it plays about
            // every 60 frames.
            Assert.InRange(Program.RunUntil(() => idles.Contains(grace.Animation), 120), 55, 65);
            grace.SetAnimation("walk", true);
            // After another animation is set, the idle must come back after one more period.
            Assert.InRange(Program.RunUntil(() => idles.Contains(grace.Animation), 120), 55, 65);

            var wait = new GameObject("wait").AddComponent<Block>();
            JsonUtility.FromJsonOverwrite("{\"_duration\": 5}", wait.gameObject.AddComponent<Wait>());
            wait.FlowChart = flowchart;
            // A running Wait block means the story is not resting, so over 120 frames the idle
            // must not replace "walk".
            flowchart.ExecuteBlock(wait);
            grace.SetAnimation("walk", true);
            Program.RunUntil(() => false, 120);

            Assert.Equal("walk", grace.Animation);
        }

        [Fact]
        public void TheSavedFlowchartStateHoldsTheRestingBlockAndCommandAndItsVariablesComeBack()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            container.Resolve<IFlowchart>().SetIntVariable("fountainscore", 3);
            // Saved right after the variable is set.
            container.Resolve<ISaveManager>().Save();

            container = Game.Start(folder).Container;

            var block = container.Resolve<ISaveManager>().Load().Get<FlowchartStateData>("flow_blocks").Blocks.Single();
            Assert.Equal("chapter1_intro", block.Name);
            // The saved block rests on command 5, and after the restart its active command is a
            // NeverEndsCommand.
            Assert.Equal(5, block.CommandIndex);
            Assert.True(container.Resolve<IFlowchart>().GetExecutingBlocks().Single().ActiveCommand is NeverEndsCommand);
            Assert.Equal(3, ((IntegerVariable)container.Resolve<IFlowchart>().GetVariable("fountainscore")).Value);
        }

        /// <summary>
        /// Two won levels' stars (given here) pay the first objective's two stages.
        /// </summary>
        [Fact]
        public void EachDoneTaskPaysAndFinishesAStageTheLastFinishesTheObjectiveAndTheStartButtonOpensTheNextLevel()
        {
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            // One star per stage: after both tasks the wallet is back to 0.
            container.Resolve<IPlayerWallet>().Add(CurrencyPack.FromItem(CurrencyItemType.Stars, 2));
            Game.DoFirstTask();
            WinLevel(container);

            container = Game.Start(folder).Container;
            var objectives = container.Resolve<IObjectivesManager>();
            var completed = container.Resolve<IPoolManager>().Create<ObjectiveCompletedCondition>(FirstObjective);
            completed.StartListen();
            // The first task, done before the restart, must be remembered as stage 1.
            Assert.Equal(1, objectives.GetCurrentObjective(FirstObjective).CurrentStageIndex);
            Assert.False(completed.CanExecute);
            Game.DoFirstTask();
            Assert.True(completed.CanExecute);
            Assert.Null(objectives.GetCurrentObjective(FirstObjective));
            Assert.Equal(0, container.Resolve<IPlayerWallet>().GetAmountByCurrency(CurrencyItemType.Stars));
            Game.ClickStart(container);
            // Checks that the level started by the button is the expected one, by the item at cell
            // (4, 0).
            Assert.Equal(ItemType.item_01, container.Resolve<ILevelConfig>().GetItem(4, 0));
            WinLevel(container);

            container = Game.Start(folder).Container;
            Assert.Equal(new[] { FirstObjective }, container.Resolve<IObjectivesManager>().GetFinishedObjectives());
            // Two won levels, so the next one is the third.
            Assert.Equal("gd_level_0003", container.Resolve<ILevelInfoHolder>().LevelName);
        }

        [Fact]
        public void PastTheLastMainLevelTheMainChainStepsAsideAndTheRandomChainGivesAShippedLevel()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var levels = container.Resolve<ILevelInfoHolder>();
            // Four wins, each while the main chain is current.
            for (var level = 1; level <= 4; level++)
            {
                Assert.Equal(LevelChainType.Main, levels.LevelChainType);
                WinLevel(container);
            }

            Assert.Equal(LevelChainType.Random, levels.LevelChainType);
            Game.ClickStart(container);
            // The random chain must pick one of the levels numbered 1 to 4, and the level must
            // actually start.
            Assert.InRange(levels.GetLevelNumber(), 1, 4);
            Assert.True(container.Resolve<IMatch3LevelManager>().LevelStarted);
        }
    }
}
