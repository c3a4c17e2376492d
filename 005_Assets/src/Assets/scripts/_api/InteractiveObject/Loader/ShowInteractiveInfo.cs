/*
 * Immutable holder that pairs an interactive object's visual with a force flag; both values are
 * set once in the constructor and are read-only afterwards.
 */
namespace Assets.scripts._api.InteractiveObject.Loader {
    public class ShowInteractiveInfo {
        public ShowInteractiveInfo(Match3Museum.IInteractiveObjectVisual visual, bool force) {
            Visual = visual;
            Force = force;
        }

        public Match3Museum.IInteractiveObjectVisual Visual { get; private set; }
        public bool Force { get; private set; }
    }
}
