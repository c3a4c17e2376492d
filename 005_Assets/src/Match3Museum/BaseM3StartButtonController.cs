using System;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// The start button of a match-3 level: a click starts the level; its view, once given, shows
    /// the level's number and follows the level's changes.
    /// </summary>
    public abstract class BaseM3StartButtonController : IM3StartButtonController
    {
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly IMetaGameStartController _startMatch3;

        protected BaseM3StartButtonController(IPlayerProgress playerData, ILevelInfoHolder levelInfoHolder, ILocalizationManager localizationManager,
            IMetaGameStartController startMatch3)
        {
            _levelInfoHolder = levelInfoHolder;
            _startMatch3 = startMatch3;
            _levelInfoHolder.Changed += OnLevelChanged;
        }

        protected BaseM3StartButtonView View { get; set; }

        public virtual void HandleClick()
        {
            _startMatch3.StartMatch3();
        }

        protected void OnLevelChanged(object sender, EventArgs e)
        {
            if (View != null)
            {
                UpdateView();
            }
        }

        protected virtual void UpdateView()
        {
            View.SetLevel(_levelInfoHolder.GetLevelNumber().ToString());
        }
    }
}
