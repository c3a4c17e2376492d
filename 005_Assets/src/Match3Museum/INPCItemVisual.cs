/*
 * Visual contract for one NPC entry, initialized with data and unlocked state and released through
 * an event binder.
 */
namespace Match3Museum
{
	using Common;

	public interface INPCItemVisual
    {
        void Init(NPCData data, bool unlocked);

        void Release(UIBinder<EventSources> binder);
    }
}
