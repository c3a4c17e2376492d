/*
 * Unregisters a needed bundle and, only when it was registered, runs the loader in Narrative mode
 * with an unload-unused step queued; completion waits for LoaderDone, or comes at once when the
 * bundle was not registered.
 */
using Assets.scripts.Common.ResourcesManager;

using Common;

namespace Common
{
public class UnloadNecessaryBundleCommand : Command
{
    private readonly INecessaryBundlesStorage _necessaryBundlesStorage;
    private readonly IPoolManager _poolManager;
    private readonly ILoaderManager _loaderManager;
    private readonly string _bundleName;

    public UnloadNecessaryBundleCommand(INecessaryBundlesStorage necessaryBundlesStorage, IPoolManager poolManager, ILoaderManager loaderManager, string bundleName)
    {
        _necessaryBundlesStorage = necessaryBundlesStorage;
        _poolManager = poolManager;
        _loaderManager = loaderManager;
        _bundleName = bundleName;
    }

    public override void Do()
    {
        if (_necessaryBundlesStorage.HasBundle(_bundleName))
        {
            _necessaryBundlesStorage.RemoveBundle(_bundleName);

            _loaderManager.AddCommand(_poolManager.Create<UnloadUnusedResourcesCommand>());

            _loaderManager.LoaderDone += HandleLoaderEnd;
            _loaderManager.StartLoader(LoaderMode.Narrative);
        }
        else
        {
            OnDone();
        }
    }

    /// <summary>
    /// The handler detaches itself before completing, so later loader runs do not signal this
    /// command again.
    /// </summary>
    private void HandleLoaderEnd(object sender, System.EventArgs e)
    {
        _loaderManager.LoaderDone -= HandleLoaderEnd;
        OnDone();
    }
}
}
