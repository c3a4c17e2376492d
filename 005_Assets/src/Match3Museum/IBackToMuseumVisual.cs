/*
 * Declares a view that can be enabled or disabled and released from a UIBinder of EventSources.
 */
using Common;

namespace Match3Museum
{
    public interface IBackToMuseumVisual
    {
        void SetEnabled(bool isEnabled);
        void Release(UIBinder<EventSources> binder);
    }
}
