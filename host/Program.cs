// The short example that does Unity's part: it builds the first scene's object (scene context,
// installer, game loop), runs the player loop until the boot list is done, and exits.
using Match3Museum;
using UnityEngine;
using Zenject;

public static class Program
{
    public const int FrameLimit = 3600;

    public static int Main()
    {
        var booted = RunUntilBooted(CreateScene(), FrameLimit);
        EngineLoop.Quit();
        return booted ? 0 : 1;
    }

    /// <summary>
    /// Loads the first scene: the UI root (as its prefab gives it) and the GUI layers, then the
    /// context, which installs the bindings at once; the boot starts with the first frame.
    /// </summary>
    public static SceneContext CreateScene()
    {
        Object.Instantiate(Resources.Load<GameObject>("UIRoot")).GetComponent<UIRoot>();
        var layers = new GameObject("GUILayers");
        foreach (var layer in new[] { GUILayer.Windows, GUILayer.FadeLayer })
        {
            var child = new GameObject(layer.ToString());
            child.transform.SetParent(layers.transform, false);
            child.AddComponent<UILayer>().layer = layer;
        }
        layers.AddComponent<GUILayerHolder>();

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
        var frames = 0;
        while (!booted && frames < frameLimit)
        {
            EngineLoop.Frame();
            frames++;
        }
        Debug.Log(booted ? "boot done after " + frames + " frames" : "boot not done after " + frames + " frames");
        return booted;
    }
}
