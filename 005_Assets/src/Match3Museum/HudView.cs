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
        private readonly List<Button> _pictureButtons = new List<Button>();
        private IUIBinder<EventSources> _binder;
        [SerializeField] private List<HudGroupSerializeItem> _groups = new List<HudGroupSerializeItem>();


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
            foreach (var group in _groups.FindAll(g => g.Type == type))
            {
                group.GroupComponent.SetEnabledStatus(visible);
            }
        }

        public void SetLeaderboardsAnimatorState(string state) => _leaderboardsAnimator.Play(state);

        public void ShowMaxLevelReachedNotification(bool show) => _maxLevelReachedNotification.SetActive(show);

        public void SetGameOfWhalesOfferInfo(SpecialOffer specialOffer) => _specialOfferInfo.SetActive(specialOffer != null);

        public void SetGalleryButtonState(bool isUnlocked) => _galleryLock.SetActive(!isUnlocked);

        public void ShowFBButton(bool show, int coins, bool interactive)
        {
            _fbButton.gameObject.SetActive(show);
            _fbButton.interactable = interactive;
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

        public void SetActions(List<ActionInProgress> actions) => _actionsText.text = actions.Count.ToString();

        public void SetActionTimerTexts(List<ActionInProgress> actions) => _actionTimersText.text = string.Join("\n", actions.Select(a => a.GetID()));

        /// <summary>
        /// A choose button per picture, bound under the picture's index; a locked picture's button
        /// takes no click.
        /// </summary>
        public void SetPictures(HUDPictureItemDescription[] pictures)
        {
            for (var i = 0; i < _pictureButtons.Count; i++)
            {
                _binder.Release(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, i);
                Destroy(_pictureButtons[i].gameObject);
            }
            _pictureButtons.Clear();
            for (var i = 0; i < pictures.Length; i++)
            {
                var button = new GameObject("picture_" + i).AddComponent<Button>();
                button.transform.SetParent(_picturesRoot, false);
                button.interactable = !pictures[i].IsLocked;
                _binder.BindSource(EventSources.HUD_GALLERY_CHOOSE_PICTURE_BUTTON, new ButtonEventSource(button), i);
                _pictureButtons.Add(button);
            }
        }

        public void SetCurrentPictureIndex(int index) => _currentPictureText.text = index.ToString();

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            _binder = binder;
            binder.BindSource(EventSources.HUD_START_MATCH3, new ButtonEventSource(_startMatch3Button));
            binder.BindSource(EventSources.HUD_OPEN_GALLERY_BUTTON, new ButtonEventSource(_openGalleryButton));
            binder.BindSource(EventSources.HUD_OPEN_STORY_BUTTON, new ButtonEventSource(_openStoryButton));
            binder.BindSource(EventSources.HUD_OPEN_LEADERBOARD, new ButtonEventSource(_openLeaderboardButton));
            binder.BindSource(EventSources.HUD_OPEN_OBJECTIVE, new ButtonEventSource(_openObjectiveButton));
            _notificationInRandomLevel.BindInteractiveUIElements(binder);
        }

        public override void RegisterManagedUIElements(IWindow owner) { }
    }
}
