using System;
using System.IO;
using System.Linq;
using Common;
using Match3;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Match3Museum.Tests
{
    /// <summary>
    /// Starts the game the way the host does, on a clean engine, with its save in the given folder.
    /// </summary>
    internal static class Game
    {
        /// <summary>
        /// A save folder for a player who has seen the story's first tutorial and the gallery's
        /// (unless the gallery's is still to come), so the game stays quiet; for a new player it is
        /// empty.
        /// </summary>
        public static string NewSaveFolder(bool newPlayer = false, bool galleryTutorialSeen = true)
        {
            var folder = Path.Combine(Path.GetTempPath(), "match3museum-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (!newPlayer)
            {
                var gallery = galleryTutorialSeen ? ", \"first_gallery_scenario\", \"second_gallery_scenario\", \"third_gallery_scenario\"" : "";
                File.WriteAllText(Path.Combine(folder, "save.json"), "{\"tutorial_finished_scenarios\": [\"story_objectives_tutorial_scenario\"" + gallery + "]}");
            }
            return folder;
        }

        public static SceneContext Load(string saveFolder)
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
            EngineLoop.Reset();
            return Program.CreateScene();
        }

        public static SceneContext Start(string saveFolder)
        {
            var context = Load(saveFolder);
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));
            return context;
        }

        /// <summary>
        /// Clicks a button of the HUD's view, as a player does.
        /// </summary>
        public static void ClickHud(string button)
        {
            UnityEngine.Object.FindObjectOfType<HudView>().transform.Find(button).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// Clicks the button of the given name in a view, as a player does.
        /// </summary>
        public static void Click(Component view, string button)
        {
            view.GetComponentsInChildren<Button>(true).First(b => b.name == button).onClick.Invoke();
        }

        /// <summary>
        /// Opens the objective window by the HUD's button and clicks its first task's "do task".
        /// </summary>
        public static void DoFirstTask()
        {
            ClickHud("_openObjectiveButton");
            Click(UnityEngine.Object.FindObjectOfType<ObjectiveWindowItem>(), "_doTaskButton");
        }

        /// <summary>
        /// Clicks the HUD's play button and runs the frames OpenMatch3's loader takes to load the level.
        /// </summary>
        public static void ClickStart(DiContainer container)
        {
            ClickHud("_startMatch3Button");
            Program.RunUntil(() => container.Resolve<IMatch3LevelManager>().LevelStarted, Program.FrameLimit);
        }

        /// <summary>
        /// Makes the move the board's hint shows and runs the frames until the board is still.
        /// </summary>
        public static void PlayHint(DiContainer container)
        {
            var hint = container.Resolve<ITurnFinder>().FindMoves().DataHelp;
            container.Resolve<ISwapItemsManager>().ProcessSwap(hint.from.Index, hint.to.Index);
            Program.RunUntil(() => !container.Resolve<IWorkersManager>().IsBusy && !container.Resolve<IFieldManager>().LastMovedState, Program.FrameLimit);
        }
    }
}
