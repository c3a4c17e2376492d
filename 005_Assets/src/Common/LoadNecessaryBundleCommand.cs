/*
 * Registers a bundle as needed and, only when it was not yet registered, runs the loader in
 * Narrative mode with an unload-unused step and a load-collections step queued. The command
 * completes when the loader reports LoaderDone, or at once if the bundle was already registered.
 */
using Assets.scripts.Common.ResourcesManager;

using Common;

namespace Common
{
public class LoadNecessaryBundleCommand : Command
{
    private readonly INecessaryBundlesStorage _necessaryBundlesStorage;
    private readonly IPoolManager _poolManager;
    private readonly ILoaderManager _loaderManager;
    private readonly string _bundleName;

    public LoadNecessaryBundleCommand(INecessaryBundlesStorage necessaryBundlesStorage, IPoolManager poolManager, ILoaderManager loaderManager, string bundleName)
    {
        _necessaryBundlesStorage = necessaryBundlesStorage;
        _poolManager = poolManager;
        _loaderManager = loaderManager;
        _bundleName = bundleName;
    }

    public override void Do()
    {
        if (!_necessaryBundlesStorage.HasBundle(_bundleName))
        {
            _necessaryBundlesStorage.AddBundle(_bundleName);

            _loaderManager.AddCommand(_poolManager.Create<UnloadUnusedResourcesCommand>());
            _loaderManager.AddCommand(_poolManager.Create<LoadAppropriateCollectionsCommand>());

            // Subscribing before StartLoader keeps a loader that finishes inside that call from
            // being missed; the handler unsubscribes so later loader runs do not complete this
            // command again.
            _loaderManager.LoaderDone += HandleLoaderEnd;
            _loaderManager.StartLoader(LoaderMode.Narrative);
        }
        else
        {
            OnDone();
        }
    }

    private void HandleLoaderEnd(object sender, System.EventArgs e)
    {
        _loaderManager.LoaderDone -= HandleLoaderEnd;
        OnDone();
    }
}
}
