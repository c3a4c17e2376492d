// The short example that does Unity's part: it builds the first scene's object (scene context,
// installer, game loop, the game camera), runs the player loop until the boot list is done, and exits.
using System;
using System.Threading;
using Common;
using GameServer;
using Match3Museum;
using UnityEngine;
using Zenject;
using Stopwatch = System.Diagnostics.Stopwatch;

public static class Program
{
    public const int FrameLimit = 3600;

    /// <summary>
    /// The game's server is a stand-in started here; the game finds it through MATCH3_SERVER_URL.
    /// </summary>
    public static int Main()
    {
        var server = new Server();
        server.Start();
        Environment.SetEnvironmentVariable(WebClient.ServerUrlVariable, server.Url);
        var booted = RunUntilBooted(CreateScene(), FrameLimit);
        EngineLoop.Quit();
        server.Stop();
        return booted ? 0 : 1;
    }

    /// <summary>
    /// Loads the first scene: the application object, the UI root (as its prefab gives it), the
    /// GUI layers, the camera and the story flowchart (as its prefab gives it), then the context,
    /// which installs the bindings at once; the boot starts with the first frame.
    /// </summary>
    public static SceneContext CreateScene()
    {
        new GameObject("Application").AddComponent<ApplicationBehaviour>();
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRoot")).GetComponent<UIRoot>();
        var layers = new GameObject("GUILayers");
        foreach (var layer in new[] { GUILayer.Windows, GUILayer.FadeLayer })
        {
            var child = new GameObject(layer.ToString());
            child.transform.SetParent(layers.transform, false);
            child.AddComponent<UILayer>().layer = layer;
        }
        layers.AddComponent<GUILayerHolder>();
        new GameObject("GameCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("RootFlow/Flowchart"));

        var scene = new GameObject("SceneContext");
        scene.SetActive(false);
        scene.AddComponent<GameLoop>();
        var context = scene.AddComponent<SceneContext>();
        context.Installers.Add(scene.AddComponent<GameInstaller>());
        scene.SetActive(true);
        return context;
    }

    public static bool RunUntilBooted(SceneContext context, int frameLimit)
    {
        var booted = false;
        context.Container.Resolve<IGameInitializator>().GameInitialized += (sender, args) => booted = true;
        var frames = RunUntil(() => booted, frameLimit);
        Debug.Log(booted ? "boot done after " + frames + " frames" : "boot not done after " + frames + " frames");
        return booted;
    }

    /// <summary>
    /// Runs frames until done holds or the limit is reached and returns their count. Frames take
    /// real time, as in Unity, so the server's answers come within a frame count.
    /// </summary>
    public static int RunUntil(Func<bool> done, int frameLimit)
    {
        var frames = 0;
        var clock = Stopwatch.StartNew();
        while (!done() && frames < frameLimit)
        {
            EngineLoop.Frame();
            frames++;
            var ahead = TimeSpan.FromSeconds(frames * EngineLoop.DefaultDeltaTime) - clock.Elapsed;
            if (ahead > TimeSpan.Zero)
            {
                Thread.Sleep(ahead);
            }
        }
        return frames;
    }
}
