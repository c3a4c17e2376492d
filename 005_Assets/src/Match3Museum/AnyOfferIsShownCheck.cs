
/*
 * Latches a flag when an action is presented or when a special offer window opens after an offer
 * was planned. The action path passes at once. The offer path has two stages: a planned offer
 * starts a watch on window openings, and the first window of the special offer type ends that
 * watch and passes. The flag is never reset.
 */
namespace Match3Museum
{
    public class AnyOfferIsShownCheck : CheckBase
    {
        private readonly IActionsManager _actionsManager;
        private readonly IGameOfWhalesManager _gameOfWhalesManager;
        private readonly IUIManager _uiManager;
        private bool _passed;

        public AnyOfferIsShownCheck(IActionsManager actionsManager, IGameOfWhalesManager gameOfWhalesManager, IUIManager uiManager, CheckData checkData) : base(checkData)
        {
            _actionsManager = actionsManager;
            _gameOfWhalesManager = gameOfWhalesManager;
            _uiManager = uiManager;
        }
        
        private void GameOfWhalesManagerOnSpecialOfferShowingPlanned(object sender, Common.EventArgsGeneric<SpecialOfferInfo> e)
        {
            // Removing before adding keeps exactly one window handler even when several offers are
            // planned before any window opens.
            _uiManager.OpenWindowEvent -= UiManagerOnOpenWindowEvent;
            _uiManager.OpenWindowEvent += UiManagerOnOpenWindowEvent;
        }
        
        private void UiManagerOnOpenWindowEvent(object sender, Common.EventArgsGeneric<IWindow> e)
        {
            if (e.SomeObject != null)
            {
                if (e.SomeObject.TypeWindow == LogicAtomWindow.SPECIAL_OFFERS_GOW_WINDOW)
                {
                    // Windows of other types keep the watch running; only the matching window
                    // detaches it.
                    _uiManager.OpenWindowEvent -= UiManagerOnOpenWindowEvent;
                    _passed = true;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Any presented action counts, whatever its content.
        /// </summary>
        private void ActionsManagerOnActionPresented(object sender, Common.EventArgsGeneric<ActionInProgress> e)
        {
            _passed = true;
            OnChanged();
        }

        public override bool Passed()
        {
            return _passed;
        }

        public override void Subscribe()
        {
            _actionsManager.ActionPresented += ActionsManagerOnActionPresented;
            _gameOfWhalesManager.SpecialOfferShowingPlanned += GameOfWhalesManagerOnSpecialOfferShowingPlanned;
        }

        public override void Unsubscribe()
        {
            _actionsManager.ActionPresented -= ActionsManagerOnActionPresented;
            _gameOfWhalesManager.SpecialOfferShowingPlanned -= GameOfWhalesManagerOnSpecialOfferShowingPlanned;
        }
    }
}
