/*
 * Sends a customization request to a sprite customizator, a prefab customizator, or both,
 * depending on what the visual says it supports. Both customizators share the one resources
 * manager passed in.
 */
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.InteractiveObject.InteractivesCustomization
{
    public class InteractiveCustomizeSelector : IInteractivesCustomizator
	{
	    private readonly IInteractivesCustomizator _spritesCustomizator;
	    private readonly IInteractivesCustomizator _prefabsCustomizator;

        public InteractiveCustomizeSelector(IResourcesManager resourcesManager)
	    {
	        _spritesCustomizator = new SpriteInteractivesCustomizator(resourcesManager);
	        _prefabsCustomizator = new PrefabInteractivesCustomizator(resourcesManager);
	    }

	    public void SelectCustomization(IInteractiveObjectVisual visual, string resourceName)
	    {
	        if (visual.IsSupportSprites)
	        {
	            _spritesCustomizator.SelectCustomization(visual, resourceName);
	        }

	        // This is a second check, not an else. A visual that supports both gets the sprite and
	        // then the prefab, each loaded under the same resource name.
	        if (visual.IsSupportPrefabs)
	        {
	            _prefabsCustomizator.SelectCustomization(visual, resourceName);
	        }
	    }
	}
}
