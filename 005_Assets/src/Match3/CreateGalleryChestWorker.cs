/*
 * Asks the active match-3 window, when it is open and implements IMatch3Controller, to create a
 * chest, then ends its step without yielding a frame.
 */
using System.Collections;
using Common;
using Match3Museum;

namespace Match3
{
    public sealed class CreateGalleryChestWorker : Worker
    {
        private bool _waitFinish;

        private readonly IUIManager _uiManager;

        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;

        public CreateGalleryChestWorker(IUIManager uiManager, INotificationsManager<M3GameNotifications> notificationsManager)
        {
            _uiManager = uiManager;
            _notificationsManager = notificationsManager;
        }

        public override bool WaitFinish
        {
            get { return _waitFinish; }
        }

        public override IEnumerator Start()
        {
            // True only around the synchronous CreateChest call. It is false again before the
            // coroutine's first step returns.
            _waitFinish = true;

            IMatch3Controller matchController = _uiManager.GetActiveWindow(LogicAtomWindow.MATCH3_WINDOW) as IMatch3Controller;

            if (matchController != null)
                matchController.CreateChest();

            _waitFinish = false;
            OnEndWork(null);
            yield break;
        }

    }
}
