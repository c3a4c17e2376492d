/*
 * Controller for the add-bats window. It reuses the event-currency window behaviour of its base
 * class and only supplies its window type and prefab name.
 */
using Common;

namespace Match3Museum
{
    public class AddBatsWindowController : BaseAddEventCurrencyWindowController
    {
        public AddBatsWindowController(LogicAtomWindow type,
            IAnimationsHashes<TypeOfWindowsAnimations> animationsHashes,
            ICoroutine coroutine)
            : base(type, animationsHashes, coroutine)
        {
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.ADD_BATS_WINDOW; }
        }

        protected override string PrefabName
        {
            // The prefab is loaded by this fixed name, which is not derived from TypeWindow.
            get { return "AddStarsWindowBats"; }
        }
    }
}
