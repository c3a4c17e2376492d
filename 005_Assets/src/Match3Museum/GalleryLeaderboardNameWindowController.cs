using System.Collections.Generic;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Leaderboards;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Asks for the player's name and joins the gallery leaderboard under it; the window closes
    /// once the join is sent. An empty name joins nothing.
    /// </summary>
    public class GalleryLeaderboardNameWindowController : Window
    {
        private readonly IPlayerNameHolder _playerNameHolder;
        private readonly ILeaderboardsController _leaderboardsController;
        private IGalleryLeaderboardNameWindow _window;

        public GalleryLeaderboardNameWindowController(LogicAtomWindow windowType, IPlayerNameHolder playerNameHolder,
            ILeaderboardsController leaderboardsController)
        {
            _playerNameHolder = playerNameHolder;
            _leaderboardsController = leaderboardsController;
        }

        public override bool IsModal => true;
        public override LogicAtomWindow TypeWindow => LogicAtomWindow.GALLERY_LEADERBOARD_NAME;

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_GALLERY_LEADERBOARD_NAME_JOIN, (a, b) => true, OnJoin);
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            _window = CreateView<GalleryLeaderboardNameWindow>(binder, "GalleryLeaderboardNameWindow", GUILayer.Windows);
            _window.Init();
            // Prefilled with the stored name; Init runs first so the button starts clickable.
            _window.SetName(_playerNameHolder.Name);
        }

        private void OnJoin(int id)
        {
            var name = _window.GetName();
            // An empty name ignores the click and leaves the window open.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // The name is stored before the join is sent, and the window closes at once without
            // waiting for the join's result.
            _window.SetJoinState();
            _playerNameHolder.Name = name;
            _leaderboardsController.Join(GalleryConfig.LeaderboardName, name);
            Close();
        }
    }
}
