using UnityEngine;

namespace Common
{
    /// <summary>
    /// Frees the assets nothing uses any more and finishes when the engine is done.
    /// </summary>
    public class UnloadUnusedResourcesCommand : Command
    {
        public override void Do()
        {
            Resources.UnloadUnusedAssets().completed += operation => OnDone();
        }
    }
}
