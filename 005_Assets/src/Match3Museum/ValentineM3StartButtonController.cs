using Assets.External.Match3.scripts._api.Celebrations;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// The start button of an event with a bonus chain: it shows the event's bonus level while one
    /// is offered, else the level of the active chain, and opens it.
    /// </summary>
    public class ValentineM3StartButtonController : BaseM3StartButtonController
    {
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly IEventMechanics _eventMechanics;

        public ValentineM3StartButtonController(IPlayerProgress playerData, ILevelInfoHolder levelInfoHolder, ILocalizationManager localizationManager,
            IMetaGameStartController startMatch3, IEventMechanics eventMechanics) : base(playerData, levelInfoHolder, localizationManager, startMatch3)
        {
            _levelInfoHolder = levelInfoHolder;
            _eventMechanics = eventMechanics;
        }

        protected override void UpdateView()
        {
            var chain = _levelInfoHolder.GetLevelChain(_eventMechanics.LevelChainType);
            View.SetLevel((chain != null && chain.IsActive ? chain : _levelInfoHolder.GetCurrentChain()).DisplayedLevelString);
        }
    }
}
