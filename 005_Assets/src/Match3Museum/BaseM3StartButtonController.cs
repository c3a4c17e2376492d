using System;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// The start button of a match-3 level: a click starts the level.
    /// </summary>
    public abstract class BaseM3StartButtonController : IM3StartButtonController
    {
        private readonly IMetaGameStartController _startMatch3;
        private readonly ILevelInfoHolder _levelInfoHolder;

        protected BaseM3StartButtonController(IPlayerProgress playerData, ILevelInfoHolder levelInfoHolder, ILocalizationManager localizationManager,
            IMetaGameStartController startMatch3)
        {
            _startMatch3 = startMatch3;
            _levelInfoHolder = levelInfoHolder;
        }

        protected BaseM3StartButtonView View { get; private set; }

        public void SetView(BaseM3StartButtonView view)
        {
            View = view;
            UpdateView();
        }

        /// <summary>
        /// Shows the level of the active chain.
        /// </summary>
        protected virtual void UpdateView()
        {
            View.SetLevel(_levelInfoHolder.GetCurrentChain().DisplayedLevelString);
        }

        /// <summary>
        /// A change of what the button starts; with no view yet there is nothing to update.
        /// </summary>
        protected void OnLevelChanged(object sender, EventArgs e)
        {
            if (View != null)
            {
                UpdateView();
            }
        }

        public virtual void HandleClick()
        {
            _startMatch3.StartMatch3();
        }
    }
}
