/*
 * Holds the data describing one notification: offer and view type, localization keys, the checks
 * to run, and flags for manager checking, timed modification, showing on enable and ignoring
 * session time. It is marked Serializable and its fields carry SerializeField, so Unity can fill
 * them from serialized data without running the constructor, and code can also build it through
 * the constructor. All values are exposed only through getters and nothing in the class changes
 * them after they are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    [Serializable]
    public class NotificationSettings
    {
        /// <summary>
        /// Private serialized fields let Unity's inspector edit and store the values while other
        /// code reads them through the getters below.
        /// </summary>
        [SerializeField] private NotificationOfferType _notificationOfferType;
        [SerializeField] private string _descriptionKey;
        [SerializeField] private string _tipKey;
        [SerializeField] private List<CheckData> _checkDataList;
        [SerializeField] private NotificationViewType _notificationViewType;
        [SerializeField] private bool _checkInManager;
        [SerializeField] private bool _isTimedModification;
        [SerializeField] private bool _showOnEnableState;
        [SerializeField] private bool _ignoreSessionTime;

        public NotificationSettings(NotificationOfferType notificationOfferType,
            string descriptionKey, 
            string tipKey,
            List<CheckData> checkDataList, 
            NotificationViewType notificationViewType,
            bool checkInManager, 
            bool isTimedModification,
            bool showOnEnableState,
            bool ignoreSessionTime)
        {
            _notificationOfferType = notificationOfferType;
            _descriptionKey = descriptionKey;
            _tipKey = tipKey;
            // Stores the caller's list reference as given rather than a copy.
            _checkDataList = checkDataList;
            _notificationViewType = notificationViewType;
            _checkInManager = checkInManager;
            _isTimedModification = isTimedModification;
            _showOnEnableState = showOnEnableState;
            _ignoreSessionTime = ignoreSessionTime;
        }

        public NotificationOfferType NotificationOfferType => _notificationOfferType;
        public string DescriptionKey => _descriptionKey;
        public string TipKey => _tipKey;
        /// <summary>
        /// Returns the stored list itself, so any change a caller makes to it is seen by every
        /// holder of these settings.
        /// </summary>
        public List<CheckData> CheckDataList => _checkDataList;
        public NotificationViewType ViewType => _notificationViewType;
        public bool CheckInManager => _checkInManager;
        public bool IsTimedModification => _isTimedModification;
        public bool ShowOnEnableState => _showOnEnableState;
        public bool IgnoreSessionTime => _ignoreSessionTime;
    }
}
