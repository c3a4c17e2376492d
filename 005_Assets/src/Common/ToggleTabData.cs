/*
 * Holds, as inspector-set references, a tab's toggle, its content object, an optional notification
 * badge object and the new-item type whose presence decides whether that badge is shown. Each one
 * is exposed as a read-only property.
 */
using Assets.scripts.Common.NewItemsNotifications;
using UnityEngine;

namespace Common
{
    public class ToggleTabData : MonoBehaviour
    {
        [SerializeField]
        private ToggleExt _toggle;

        [SerializeField]
        private GameObject _content;

        [SerializeField]
        private NewItemTypes _notificationType;

        [SerializeField]
        private GameObject _notification;

        public ToggleExt Toggle => _toggle;

        public GameObject Content => _content;

        public GameObject Notification => _notification;

        public NewItemTypes NotificationType => _notificationType;
    }
}
