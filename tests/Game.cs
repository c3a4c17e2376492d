using System;
using System.IO;
using UnityEngine;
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
        public static string NewSaveFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "match3museum-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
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
    }
}
