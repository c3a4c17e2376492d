/*
 * Visual contract for one letter entry, initialized with data and unlocked state and released
 * through an event binder.
 */
namespace Match3Museum
{
	using Common;

	public interface ILetterItemVisual
    {
        void Init(LetterData data, bool unlocked);

        void Release(UIBinder<EventSources> binder);

        bool IsUnlocked();
    }
}
