/*
 * Provides one toggle and content object per tab, plus the progress view and the friends tab.
 * Switching a toggle on raises TabSelected with that tab's type. ShowTab drives the same toggles
 * from code, so turning a toggle on there raises TabSelected again.
 */
using System;
using System.Linq;
using Assets.scripts.Common.Tablet;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The objective window's view: its tabs, each a toggle with its content, the tablet's
    /// progress part and the friends tab.
    /// </summary>
    public class ObjectiveWindow : BaseView
    {
        [SerializeField] private ObjectivesToggleContentPair[] _tabs;
        [SerializeField] private TabletWindowProgressView _progressView;
        [SerializeField] private GetSocialFriendTabComponent _friendsTab;

        public event Action<ObjectiveTabsType> TabSelected;

        public ObjectivesToggleContentPair[] Tabs => _tabs;

        public ITabletWindowProgressView ProgressView => _progressView;

        public GetSocialFriendTabComponent FriendsTab => _friendsTab;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            foreach (var tab in _tabs)
            {
                // Copied to a local so each listener raises its own tab's type.
                var type = tab.TabType;
                tab.ToggleTabData.Toggle.onValueChanged.AddListener(isOn =>
                {
                    // Only the toggle turning on reports; the one turning off is ignored.
                    if (isOn)
                    {
                        TabSelected?.Invoke(type);
                    }
                });
            }
            _friendsTab.Bind(binder);
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public Transform GetContent(ObjectiveTabsType type)
        {
            // Throws if no tab of that type is configured.
            return _tabs.First(t => t.TabType == type).ToggleTabData.Content.transform;
        }

        public void ShowTab(ObjectiveTabsType type)
        {
            foreach (var tab in _tabs)
            {
                tab.ToggleTabData.Content.SetActive(tab.TabType == type);
                // Setting isOn fires the toggle's listeners when the value changes.
                tab.ToggleTabData.Toggle.isOn = tab.TabType == type;
            }
        }
    }
}
