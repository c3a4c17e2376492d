/*
 * Small data types for the HUD collection and the objectives tabs. There is an immutable set of
 * three flags for a picture item, a Unity component that pairs a tab type with its toggle data, an
 * immutable from/to record of a tab switch, and a holder for a reason value.
 */
using UnityEngine;
using UnityEngine.UI;
using Match3Museum;

namespace Common
{
    /// <summary>
    /// Описание объекта в HUD из коллекции
    /// </summary>
    public class HUDPictureItemDescription
    {
        /// <summary>
        /// Read-only and set only by the constructor, so a description never changes after it is
        /// built.
        /// </summary>
        private readonly bool _isFinished;
        private readonly bool _isLocked;
        private readonly bool _isNewItem;

        public bool IsFinished
        {
            get { return _isFinished; }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
        }

        public bool IsNewItem
        {
            get { return _isNewItem; }
        }

        /// <param name="isFinished">Законченный ли объект</param>
        /// <param name="isLocked">Доступенли объект</param>
        /// <param name="isNewItem">Является ли объект новым?</param>
        public HUDPictureItemDescription(bool isFinished, bool isLocked, bool isNewItem)
        {
            _isFinished = isFinished;
            _isLocked = isLocked;
            _isNewItem = isNewItem;
        }
    }

    public class ObjectivesToggleContentPair : MonoBehaviour
    {
        /// <summary>
        /// Serialized so the values come from the Unity Inspector; this class only reads them.
        /// </summary>
        [SerializeField] private ObjectiveTabsType _tabType;
        [SerializeField] private ToggleTabData _toggleTabData;

        public ObjectiveTabsType TabType
        {
            get { return _tabType; }
        }

        public ToggleTabData ToggleTabData
        {
            get { return _toggleTabData; }
        }
    }

    /// <summary>
    /// Классное описание данных при смене страницы в объективах
    /// </summary>
    public class ObjectiveTabChangedInfo
    {
        /// <summary>
        /// Records the tab being left and the tab being opened; the private setters keep the pair
        /// fixed after construction.
        /// </summary>
        public ObjectiveTabChangedInfo(ObjectiveTabsType from, ObjectiveTabsType to)
        {
            From = from;
            To = to;
        }

        public ObjectiveTabsType From { get; private set; }
        public ObjectiveTabsType To { get; private set; }
    }

    public class EventSourceData
    {
        /// <summary>
        /// Keeps its type's default until a caller assigns it, since the constructor sets nothing.
        /// </summary>
        public Reason reason;

        public EventSourceData()
        {
        }
    }


}
