/*
 * Loads a resource by name through the resources manager and, when it is a GameObject, hands it to
 * the visual as its game object.
 */
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._ipml.InteractiveObject.InteractivesCustomization
{
    public class PrefabInteractivesCustomizator : IInteractivesCustomizator
    {
        private readonly IResourcesManager _resourcesManager;

        public PrefabInteractivesCustomizator(IResourcesManager resourcesManager)
        {
            _resourcesManager = resourcesManager;
        }

        public void SelectCustomization(IInteractiveObjectVisual visual, string resourceName)
        {
            // The as cast turns an asset of any other type into null, so the early return below
            // leaves the visual unchanged in that case too.
            var gameObj = _resourcesManager.LoadResource<Object>(resourceName) as GameObject;
            if (gameObj == null)
                return;

            visual.SetGameObject(gameObj);
        }
    }
}
