/*
 * Applies a customization, named by a resource string, to an interactive object's visual.
 */
namespace Assets.scripts._ipml.InteractiveObject.InteractivesCustomization {
	public interface IInteractivesCustomizator {
		void SelectCustomization(Match3Museum.IInteractiveObjectVisual visual, string resourceName);
	}
}
