/*
 * A Unity view for the gallery leaderboard. Init clones a prototype plank for each record into a
 * scroll list, and it makes one extra clone for the player's row, which is filled only when a
 * record is flagged as the player. Each frame, Update compares the player's row in the scroll list
 * with the viewport. While that row is fully visible, the extra clone is hidden; otherwise the
 * clone is shown and pinned to the top or bottom slot. Reward buttons are bound by the record's
 * index, and reward tips are anchored to the button that was pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class GalleryLeaderboardWindow : BaseView, IGalleryLeaderboardWindow
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _infoButton;

        [SerializeField]
        private GalleryLeaderboardPlankComponent _prototypePlank;

        [SerializeField]
        private Transform _yourPlankPlaceTop;

        [SerializeField]
        private Transform _yourPlankPlaceBottom;

        [SerializeField]
        private Transform _commonPlankParent;

        [SerializeField]
        private TextMeshProUGUI _timerText;

        [SerializeField]
        private TextMeshProUGUI _leagueText;

        [SerializeField]
        private Image _leagueImage;

        [SerializeField]
        private GameObject _loadingObject;

        [SerializeField]
        private RewardTipsComponent _rewardTipsComponent;

        [SerializeField]
        private RectTransform _viewPortRectTransform;

        /// <summary>
        /// A reused buffer for GetWorldCorners, which fills four corners. Both measurements in
        /// UpdateYourPlankVisibility share it, so the row's extents must be read before the
        /// viewport call overwrites it.
        /// </summary>
        private readonly Vector3[] _tempCornersArray = new Vector3[4];

        /// <summary>
        /// Holds only the scroll-list planks, in record order, so a binding id can be used directly
        /// as an index into this list.
        /// </summary>
        private readonly List<GalleryLeaderboardPlankComponent> _plankComponents = new List<GalleryLeaderboardPlankComponent>();
        private CanvasGroup _yourPlankCanvasGroup;
        /// <summary>
        /// Holds every instantiated plank, including the pinned player clone, so Init can destroy
        /// them all when it rebuilds.
        /// </summary>
        private List<GameObject> _planks = new List<GameObject>();

        /// <summary>
        /// Set only when a record is flagged as the player; until then the visibility check returns
        /// early.
        /// </summary>
        private RectTransform _yourPlankInScrollRectTransform;
        private GalleryLeaderboardPlankComponent _yourPlankComponents;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_GALLERY_LEADERBOARD_CLOSE, new ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_GALLERY_LEADERBOARD_INFO, new ButtonEventSource(_infoButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
            owner.RegisterManagedUIElement(EventSources.WND_GALLERY_LEADERBOARD_INFO, _infoButton.transform);
        }

        public void SetTime(float time)
        {
            // The time arrives in seconds and is shown as a formatted span.
            _timerText.text = Utils.GetSpanString(TimeSpan.FromSeconds(time));
        }

        public void SetLeagueImage(Sprite sprite)
        {
            _leagueImage.sprite = sprite;
            // A null sprite hides the image by making it transparent rather than deactivating its
            // object.
            _leagueImage.color = sprite == null ? Color.clear : Color.white;
        }

        public void SetLoadingObjectState(bool state)
        {
            _loadingObject.gameObject.SetActive(state);
        }

        public void SetLeagueName(string text)
        {
            _leagueText.text = text;
        }

        public void Init(UIBinder<EventSources> binder, List<LeaderboardExtendedRecord> records)
        {
            // Destroys the planks from any earlier Init, so calling Init again does not stack
            // duplicate rows.
            foreach (var plank in _planks)
            {
                Destroy(plank.gameObject);
            }

            _planks.Clear();
            _plankComponents.Clear();

            // The pinned player plank is created first, in the bottom slot. It gets its data only
            // if a later record has IsPlayer set.
            var yourPlank = CreatePlank(_yourPlankPlaceBottom);
            _yourPlankComponents = yourPlank.GetComponent<GalleryLeaderboardPlankComponent>();
            _yourPlankCanvasGroup = yourPlank.GetComponent<CanvasGroup>();

            // The visibility logic drives a CanvasGroup, so one is added if the prototype has
            // none.
            if (_yourPlankCanvasGroup == null)
            {
                _yourPlankCanvasGroup = yourPlank.AddComponent<CanvasGroup>();
            }

            binder.BindSource(EventSources.WND_GALLERY_LEADERBOARD_MY_REWARD_INFO, new ButtonEventSource(_yourPlankComponents.ShowRewardButton));

            var counter = 0;

            foreach (var record in records)
            {
                var plank = CreatePlank(_commonPlankParent);

                var plankComponents = plank.GetComponent<GalleryLeaderboardPlankComponent>();

                _plankComponents.Add(plankComponents);
                // counter is both the row index passed to the plank and the binding id used below.
                plankComponents.Init(record, counter);

                if (record.LeaderboardRecord.IsPlayer)
                {
                    _yourPlankComponents.Init(record, counter);
                    _yourPlankInScrollRectTransform = plankComponents.GetComponent<RectTransform>();
                }

                // The binding id equals the record's position. ShowRewardInfo uses the same number
                // to index _plankComponents, and the controller uses it to derive the place.
                binder.BindSource(EventSources.WND_GALLERY_LEADERBOARD_REWARD_INFO, new ButtonEventSource(plankComponents.ShowRewardButton), counter);

                counter++;
            }

            // Forces the layout to update now, so the world corners read by the visibility check
            // are already correct.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_commonPlankParent.GetComponent<RectTransform>());

            UpdateYourPlankVisibility();
        }

        private void UpdateYourPlankVisibility()
        {
            // Without a player row, a canvas group or a viewport there is nothing to compare, so
            // the pinned plank is left as it is.
            if (_yourPlankCanvasGroup == null || _yourPlankInScrollRectTransform == null || _viewPortRectTransform == null)
            {
                return;
            }

            _yourPlankInScrollRectTransform.GetWorldCorners(_tempCornersArray);

            var yMax = _tempCornersArray.Max(v => v.y);
            var yMin = _tempCornersArray.Min(v => v.y);

            _viewPortRectTransform.GetWorldCorners(_tempCornersArray);

            var yViewMax = _tempCornersArray.Max(v => v.y);
            var yViewMin = _tempCornersArray.Min(v => v.y);

            // Only a row that lies fully inside the viewport counts as visible. A partly clipped
            // row counts as hidden, so the pinned copy appears.
            var isVisible = yMax < yViewMax && yMin > yViewMin;

            // Alpha and the active state are both set from the same flag, so the pinned copy is
            // either fully shown or fully hidden.
            _yourPlankCanvasGroup.alpha = isVisible ? 0 : 1;

            _yourPlankCanvasGroup.gameObject.SetActive(!isVisible);

            // Compares centres. If the row's centre is at y 500 and the viewport's centre is at y
            // 300, the row lies above, so the copy goes to the top slot; otherwise it goes to the
            // bottom slot.
            var place = (yViewMin + yViewMax) / 2f < (yMin + yMax) / 2f ? _yourPlankPlaceTop : _yourPlankPlaceBottom;

            // The copy is reparented only when its slot changes, not on every frame.
            if (_yourPlankCanvasGroup.transform.parent != place)
            {
                SetPlankPosition(_yourPlankCanvasGroup.gameObject, place);
            }
        }

        /// <summary>
        /// Runs every frame, so the pinned copy follows the scroll position.
        /// </summary>
        private void Update()
        {
            UpdateYourPlankVisibility();
        }

        public void ShowRewardInfo(TipRewardFullInfo tipRewardFullInfo, int index)
        {
            // index is the binding id from Init, so it must be below the number of records in the
            // last Init call.
            _rewardTipsComponent.ShowReward(tipRewardFullInfo, _plankComponents[index].ShowRewardButton.GetComponent<RectTransform>());
        }

        public void ShowMyRewardInfo(TipRewardFullInfo tipRewardFullInfo)
        {
            _rewardTipsComponent.ShowReward(tipRewardFullInfo, _yourPlankComponents.ShowRewardButton.GetComponent<RectTransform>());
        }

        private void SetPlankPosition(GameObject plank, Transform parent)
        {
            // After reparenting, the local position and scale are reset, so the plank sits at its
            // new parent's origin at scale one.
            plank.transform.SetParent(parent);
            plank.transform.localPosition = Vector3.zero;
            plank.transform.localScale = Vector3.one;
        }

        private GameObject CreatePlank(Transform parent)
        {
            // The clone is activated explicitly, so it shows whether or not the prototype object
            // is active.
            var plank = Instantiate(_prototypePlank.gameObject);
            plank.SetActive(true);

            SetPlankPosition(plank, parent);
            _planks.Add(plank);

            return plank;
        }
    }
}
