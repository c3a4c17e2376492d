/*
 * Loads a Sprite by resource name through the resources manager and assigns it to the visual; a
 * null result leaves the visual as it was.
 */
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._ipml.InteractiveObject.InteractivesCustomization
{
    public class SpriteInteractivesCustomizator : IInteractivesCustomizator
    {
        private readonly IResourcesManager _resourcesManager;

        public SpriteInteractivesCustomizator(IResourcesManager resourcesManager)
        {
            _resourcesManager = resourcesManager;
        }

        public void SelectCustomization(IInteractiveObjectVisual visual, string resourceName)
        {
            var sprite = _resourcesManager.LoadResource<Sprite>(resourceName);
            // Unity's overloaded == also treats a destroyed sprite as null here.
            if (sprite == null)
                return;

            visual.SetSprite(sprite);
        }
    }
}
