/*
 * Declares a friend row view that is initialised with FriendData and an unlocked flag, with a
 * check mark that can be shown and read back.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public interface IFriendItemVisual
    {
        void Init(FriendData data, bool unlocked);
        void Release(UIBinder<EventSources> binder);
        void ShowCheck(bool show);
        bool IsChecked();
    }
}
