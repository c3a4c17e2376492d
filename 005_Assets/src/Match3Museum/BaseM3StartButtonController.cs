using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// The start button of a match-3 level: a click starts the level.
    /// </summary>
    public abstract class BaseM3StartButtonController
    {
        private readonly IMetaGameStartController _startMatch3;

        protected BaseM3StartButtonController(IPlayerProgress playerData, ILevelInfoHolder levelInfoHolder, ILocalizationManager localizationManager,
            IMetaGameStartController startMatch3)
        {
            _startMatch3 = startMatch3;
        }

        public virtual void HandleClick()
        {
            _startMatch3.StartMatch3();
        }
    }
}
