using Common;

namespace Match3Museum
{
    /// <summary>
    /// An add-event-currency window whose type and prefab the subclass names.
    /// </summary>
    public abstract class BaseAddEventCurrencyWindowController : AddEventCurrencyWindowController
    {
        protected BaseAddEventCurrencyWindowController(LogicAtomWindow type, IAnimationsHashes<TypeOfWindowsAnimations> animationsHashes, ICoroutine coroutine)
            : base(type, animationsHashes, coroutine, null)
        {
        }
    }
}
