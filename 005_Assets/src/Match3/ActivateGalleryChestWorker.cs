/*
 * Runs one gallery chest activation on the active match-3 window as a coroutine step. It triggers
 * the chest, raises the gallery_chest_m3 notification, then yields each frame until the window
 * reports the activation is done. WaitFinish stays true for the whole run, and OnEndWork is called
 * at the end either way.
 */
using Match3Museum;
using System.Collections;

namespace Match3
{
    public sealed class ActivateGalleryChestWorker : Common.Worker
    {
        private bool _waitFinish = false;
        private readonly IUIManager _uiManager;
        private readonly GalleryM3ChestTypes _m3Chest;
        private readonly Common.INotificationsManager<M3GameNotifications> _notificationsManager;

        public ActivateGalleryChestWorker(IUIManager uiManager, GalleryM3ChestTypes m3Chest, Common.INotificationsManager<M3GameNotifications> notificationsManager)
        {
            _uiManager = uiManager;
            _m3Chest = m3Chest;
            _notificationsManager = notificationsManager;
        }

        public override bool WaitFinish
        {
            get { return _waitFinish; }
        }

        public override IEnumerator Start()
        {
            _waitFinish = true;

            // If the active window is missing or isn't an IMatch3Controller, the cast gives null
            // and the worker ends at once without activating anything.
            var m3Controller = _uiManager.GetActiveWindow(LogicAtomWindow.MATCH3_WINDOW) as IMatch3Controller;
            if (m3Controller != null)
            {
                m3Controller.ActivateChest(_m3Chest);
                _notificationsManager.RaiseEvent(M3GameNotifications.gallery_chest_m3);
                while (m3Controller.IsChestActivationInProgress())
                {
                    yield return null;
                }
            }

            _waitFinish = false;
            OnEndWork(null);
        }
    }
}
