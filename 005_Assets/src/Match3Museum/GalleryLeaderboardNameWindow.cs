using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The window where the player types the name they join the leaderboard under.
    /// </summary>
    public class GalleryLeaderboardNameWindow : BaseView, IGalleryLeaderboardNameWindow
    {
        [SerializeField]
        private InputField _nameInput;

        [SerializeField]
        private Button _joinButton;

        [SerializeField]
        private GameObject _joiningObject;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // Only the join button is bound; the name is read straight from the input field.
            binder.BindSource(EventSources.WND_GALLERY_LEADERBOARD_NAME_JOIN, new ButtonEventSource(_joinButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void Init()
        {
            // Resets the joining state so a reused view starts clickable.
            _joiningObject.SetActive(false);
            _joinButton.interactable = true;
        }

        public void SetName(string getUserName)
        {
            _nameInput.text = getUserName;
        }

        public string GetName()
        {
            // Trimmed, so a name of only spaces comes back empty and is refused.
            return _nameInput.text.Trim();
        }

        public void SetJoinState()
        {
            _joiningObject.SetActive(true);
            // Disabling the button stops a second join while one is being sent.
            _joinButton.interactable = false;
        }
    }
}
