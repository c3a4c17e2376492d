/*
 * Keeps the HUD's widgets in step with the values the HUD commands hand it, as texts, icons,
 * toggled objects and animator states. The binder arrives through BindInteractiveUIElements and
 * the window owner through RegisterManagedUIElements. Later calls reuse both to rebind buttons or
 * register new widgets, so those two calls must come before SetGroupVisible for the gallery,
 * before SetPictures and before any celebration Add method. Celebration widgets are instantiated
 * under three roots and found again by name when removed. A set of running event types decides
 * whether the celebration group stays visible.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.HUD;
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The HUD: lives and the time to the next life, the currencies, the start and mode buttons and
    /// the groups its update commands show or hide.
    /// </summary>
    public class HudView : BaseView, IHud
    {
        [SerializeField] private TextMeshProUGUI _lifeText;
        [SerializeField] private Image _lifeIcon;
        [SerializeField] private GameObject _unlimitedLives;
        [SerializeField] private TextMeshProUGUI _timeTillNextLifeText;
        [SerializeField] private TextMeshProUGUI _moneyText;
        [SerializeField] private TextMeshProUGUI _casualText;
        [SerializeField] private TextMeshProUGUI _starsText;
        [SerializeField] private Image _starsIcon;
        [SerializeField] private TextMeshProUGUI _doubloonsText;
        [SerializeField] private TextMeshProUGUI _actionsText;
        [SerializeField] private Animator _leaderboardsAnimator;
        [SerializeField] private Animator _lifeAnimator;
        [SerializeField] private Animator _match3ButtonAnimator;
        [SerializeField] private GameObject _maxLevelReachedNotification;
        [SerializeField] private GameObject _specialOfferInfo;
        [SerializeField] private GameObject _galleryLock;
        [SerializeField] private Button _fbButton;
        [SerializeField] private TextMeshProUGUI _fbCoinsText;
        [SerializeField] private GameObject _fbCommunityButton;
        [SerializeField] private GameObject _wofButton;
        [SerializeField] private GameObject _galleryTips;
        [SerializeField] private GameObject _match3Button;
        [SerializeField] private Button _startMatch3Button;
        [SerializeField] private Button _openGalleryButton;
        [SerializeField] private Button _openStoryButton;
        [SerializeField] private Button _openLeaderboardButton;
        [SerializeField] private Button _openObjectiveButton;
        [SerializeField] private NotificationInRandomLevelHudComponent _notificationInRandomLevel;
        [SerializeField] private BaseM3StartButtonView _m3StartButtonView;
        [SerializeField] private TextMeshProUGUI _actionTimersText;
        [SerializeField] private Transform _picturesRoot;
        [SerializeField] private TextMeshProUGUI _currentPictureText;
        /// <summary>
        /// Buttons built by SetPictures. A button's position in this list is also the id it was
        /// bound under, which is how the next SetPictures call releases its binding.
        /// </summary>
        private readonly List<Button> _pictureButtons = new List<Button>();
        [SerializeField] private Transform _eventsRoot;
        [SerializeField] private Transform _celebrationCurrenciesRoot;
        [SerializeField] private Transform _startM3ButtonsRoot;
        [SerializeField] private GameObject _casualSnowflakes;
        [SerializeField] private GameObject _casualHeart;
        [SerializeField] private GameObject _casualDino;
        [SerializeField] private GameObject _casualBats;
        /// <summary>
        /// Views of the event widgets added by AddCelebrationEventInfo. RemoveCelebrationEventInfo
        /// looks them up by their event source.
        /// </summary>
        private readonly List<IEventUI> _eventList = new List<IEventUI>();
        /// <summary>
        /// Event types started and not yet finished. Being a set, a type started twice counts once,
        /// so a single finish removes it.
        /// </summary>
        private readonly HashSet<Assets.External.Match3.scripts._api.Celebrations.CelebrationType> _runningEvents = new HashSet<Assets.External.Match3.scripts._api.Celebrations.CelebrationType>();
        /// <summary>
        /// Stored by BindInteractiveUIElements and used for every later bind or release. It is null
        /// until that call.
        /// </summary>
        private IUIBinder<EventSources> _binder;
        /// <summary>
        /// Stored by RegisterManagedUIElements. AddCelebrationEventInfo and
        /// AddCelebrationStartM3Info register their new widgets with it.
        /// </summary>
        private IWindow _owner;
        /// <summary>
        /// Serialized from the scene. Several entries may share a type, and SetGroupVisible toggles
        /// every one of them.
        /// </summary>
        [SerializeField] private List<HudGroupSerializeItem> _groups = new List<HudGroupSerializeItem>();


        /// <summary>
        /// The window's ReAttachM3Button hands this view to the start button controller in use.
        /// </summary>
        public BaseM3StartButtonView M3StartButtonView => _m3StartButtonView;

        public void SetLife(string text, bool unlimitedLivesStatus, Sprite icon)
        {
            _lifeText.text = text;
            _lifeIcon.sprite = icon;
            _unlimitedLives.SetActive(unlimitedLivesStatus);
        }

        public void SetTimeTillNextLife(string text) => _timeTillNextLifeText.text = text;

        public void SetMoney(int money) => _moneyText.text = money.ToString();

        public void SetCasual(int amount) => _casualText.text = amount.ToString();

        public void SetStars(int stars, Sprite icon)
        {
            _starsText.text = stars.ToString();
            _starsIcon.sprite = icon;
        }

        public void SetDoubloons(int doubloons) => _doubloonsText.text = doubloons.ToString();

        public void SetGroupVisible(HudGroupTypes type, bool visible)
        {
            // Every entry of the type is toggled. A type with no entries changes no group, though
            // the gallery rebinding below still runs.
            foreach (var group in _groups.FindAll(g => g.Type == type))
            {
                group.GroupComponent.SetEnabledStatus(visible);
            }
            // The start button moves between its two event sources. Showing the gallery releases
            // HUD_START_MATCH3 and binds the same button under HUD_START_MATCH3_GALLERY, and
            // hiding it does the reverse. RegisterManagedUIElements registers both sources for
            // that button, so the window can find it under either.
            if (type == HudGroupTypes.Gallery)
            {
                _binder.Release(visible ? EventSources.HUD_START_MATCH3 : EventSources.HUD_START_MATCH3_GALLERY);
                _binder.BindSource(visible ? EventSources.HUD_START_MATCH3_GALLERY : EventSources.HUD_START_MATCH3, new ButtonEventSource(_startMatch3Button));
            }
        }

        public void SetLeaderboardsAnimatorState(string state) => _leaderboardsAnimator.Play(state);

        public void ShowMaxLevelReachedNotification(bool show) => _maxLevelReachedNotification.SetActive(show);

        /// <summary>
        /// The offer info is shown only while an offer is passed; null hides it.
        /// </summary>
        public void SetGameOfWhalesOfferInfo(SpecialOffer specialOffer) => _specialOfferInfo.SetActive(specialOffer != null);

        /// <summary>
        /// The lock overlay is the inverse of the unlocked state.
        /// </summary>
        public void SetGalleryButtonState(bool isUnlocked) => _galleryLock.SetActive(!isUnlocked);

        public void ShowFBButton(bool show, int coins, bool interactive)
        {
            _fbButton.gameObject.SetActive(show);
            _fbButton.interactable = interactive;
            // The coins text is written whether or not the button is shown.
            _fbCoinsText.text = coins.ToString();
        }

        public void ShowFBCommunityButton(bool show) => _fbCommunityButton.SetActive(show);

        public void ShowWoFButton(bool show) => _wofButton.SetActive(show);

        public void ShowGalleryTipsAnimation(bool immediately) => _galleryTips.SetActive(true);

        public void HideGalleryTipsAnimation() => _galleryTips.SetActive(false);

        public void PlayLoseLifeAnimation() => _lifeAnimator.Play("lose_life");

        public void PlayMatch3ButtonAnimation() => _match3ButtonAnimator.Play("show");

        public void ShowMach3Button() => _match3Button.SetActive(true);

        public void ApplyForWideResolutions()
        {
        }

        /// <summary>
        /// Only the number of actions is shown: three actions give "3".
        /// </summary>
        public void SetActions(List<ActionInProgress> actions) => _actionsText.text = actions.Count.ToString();

        /// <summary>
        /// Writes one action id per line. An empty list leaves the text empty.
        /// </summary>
        public void SetActionTimerTexts(List<ActionInProgress> actions) => _actionTimersText.text = string.Join("\n", actions.Select(a => a.GetID()));

        /// <summary>
        /// A choose button per picture, bound under the picture's index; a locked picture's button
        /// takes no click.
        /// </summary>
        public void SetPictures(HUDPictureItemDescription[] pictures)
        {
            // Each old button's binding is released under the index it was bound with, before the
            // button is destroyed.
            for (var i = 0; i < _pictureButtons.Count; i++)
            {
                _binder.Release(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, i);
                // Unity's Destroy takes effect at the end of the frame, so the old objects may
                // still sit under the root while the new ones are added.
                Destroy(_pictureButtons[i].gameObject);
            }
            _pictureButtons.Clear();
            for (var i = 0; i < pictures.Length; i++)
            {
                // The new object has only a Button component and is parented without keeping its
                // world position. For three pictures this builds picture_0 to picture_2, bound
                // under ids 0 to 2.
                var button = new GameObject("picture_" + i).AddComponent<Button>();
                button.transform.SetParent(_picturesRoot, false);
                button.interactable = !pictures[i].IsLocked;
                _binder.BindSource(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, new ButtonEventSource(button), i);
                _pictureButtons.Add(button);
            }
        }

        public void SetCurrentPictureIndex(int index) => _currentPictureText.text = index.ToString();

        public List<IEventUI> EventList => _eventList;

        public void AddCelebrationEventInfo(EventSources eventSources, Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType, GameObject resource)
        {
            // The widget is registered with the window under id 0 for its event source, so the
            // window can locate it.
            var info = AddInfo(resource, _eventsRoot);
            _eventList.Add(info.GetComponent<EventUI>());
            _owner.RegisterManagedUIElement(eventSources, info.transform, 0);
        }

        public void RemoveCelebrationEventInfo(EventSources eventSources, string resourceName)
        {
            // The view is matched by event source. The object itself is found and destroyed by
            // name under the events root.
            var view = _eventList.FirstOrDefault(e => e.EventSources == eventSources);
            _eventList.Remove(view);
            RemoveInfo(_eventsRoot, resourceName);
        }

        public void AddCelebrationCurrencyInfo(EventSources eventSources, GameObject resource)
        {
            // The source is bound to the Button on the new currency widget.
            _binder.BindSource(eventSources, new ButtonEventSource(AddInfo(resource, _celebrationCurrenciesRoot).GetComponent<Button>()));
        }

        public void RemoveCelebrationCurrencyInfo(string resourceName) => RemoveInfo(_celebrationCurrenciesRoot, resourceName);

        public void AddCelebrationStartM3Info(EventSources eventSources, List<EventSources> additionalEventSources, GameObject resource)
        {
            var info = AddInfo(resource, _startM3ButtonsRoot);
            _binder.BindSource(eventSources, new ButtonEventSource(info.GetComponent<Button>()));
            // Prepend puts the main source first. Every source, the main one and the additional
            // ones, is registered for the same widget, but only the main one is bound to its
            // button.
            foreach (var source in additionalEventSources.Prepend(eventSources))
            {
                _owner.RegisterManagedUIElement(source, info.transform, 0);
            }
        }

        public void RemoveCelebrationStartM3Info(EventSources eventSources, string resourceName) => RemoveInfo(_startM3ButtonsRoot, resourceName);

        /// <summary>
        /// The HUD's event group shows while an event runs.
        /// </summary>
        public void CheckEventStarted(Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType)
        {
            // Starting a type that is already running leaves the set unchanged, and the group is
            // shown again.
            _runningEvents.Add(celebrationType);
            SetGroupVisible(HudGroupTypes.Celebrations, true);
        }

        public void CheckEventFinished(Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType)
        {
            _runningEvents.Remove(celebrationType);
            // The group stays visible while any other type still runs. With two running types,
            // finishing one keeps the group shown and finishing the second hides it.
            SetGroupVisible(HudGroupTypes.Celebrations, _runningEvents.Count > 0);
        }

        public void SetCasualState(bool snowflakes, bool heart, bool dino, bool bats)
        {
            _casualSnowflakes.SetActive(snowflakes);
            _casualHeart.SetActive(heart);
            _casualDino.SetActive(dino);
            _casualBats.SetActive(bats);
        }

        private GameObject AddInfo(GameObject resource, Transform root)
        {
            var info = Instantiate(resource, root);
            // Unity names an instance after its prefab plus "(Clone)". Renaming it to the
            // resource's name lets RemoveInfo find it by the name callers pass.
            info.name = resource.name;
            return info;
        }

        private void RemoveInfo(Transform root, string resourceName)
        {
            // Transform.Find searches the root's direct children by name and returns the first
            // match. If none matches, nothing is destroyed. With two widgets of the same name,
            // each call removes only one.
            var info = root.Find(resourceName);
            if (info != null)
            {
                Destroy(info.gameObject);
            }
        }

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // The binder is kept for later rebinding. The start button is first bound under
            // HUD_START_MATCH3, the non-gallery source, and SetGroupVisible swaps it when the
            // gallery group changes.
            _binder = binder;
            binder.BindSource(EventSources.HUD_START_MATCH3, new ButtonEventSource(_startMatch3Button));
            binder.BindSource(EventSources.HUD_OPEN_GALLERY_BUTTON, new ButtonEventSource(_openGalleryButton));
            binder.BindSource(EventSources.HUD_OPEN_STORY_BUTTON, new ButtonEventSource(_openStoryButton));
            binder.BindSource(EventSources.HUD_OPEN_LEADERBOARD, new ButtonEventSource(_openLeaderboardButton));
            binder.BindSource(EventSources.HUD_OPEN_OBJECTIVE, new ButtonEventSource(_openObjectiveButton));
            // The community button is bound through the Button component on its object.
            binder.BindSource(EventSources.HUD_OPEN_FB_COMMUNITY, new ButtonEventSource(_fbCommunityButton.GetComponent<Button>()));
            _notificationInRandomLevel.BindInteractiveUIElements(binder);
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
            // Kept so the celebration Add methods can register widgets created later.
            _owner = owner;
            // Both start sources point at the one start button. Whichever source SetGroupVisible
            // has bound, the window can locate the button.
            owner.RegisterManagedUIElement(EventSources.HUD_START_MATCH3, _startMatch3Button.transform, 0);
            owner.RegisterManagedUIElement(EventSources.HUD_START_MATCH3_GALLERY, _startMatch3Button.transform, 0);
            owner.RegisterManagedUIElement(EventSources.HUD_OPEN_GALLERY_BUTTON, _openGalleryButton.transform, 0);
            owner.RegisterManagedUIElement(EventSources.HUD_OPEN_STORY_BUTTON, _openStoryButton.transform, 0);
            owner.RegisterManagedUIElement(EventSources.HUD_OPEN_LEADERBOARD, _openLeaderboardButton.transform, 0);
            owner.RegisterManagedUIElement(EventSources.HUD_OPEN_OBJECTIVE, _openObjectiveButton.transform, 0);
        }
    }
}
