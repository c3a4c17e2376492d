/*
 * Declares a record UI that binds to event sources through a UI binder.
 */
using Common;

namespace Match3
{
    public interface IRecordUI
    {
        void BindSources(IUIBinder<EventSources> binder);
    }
}
