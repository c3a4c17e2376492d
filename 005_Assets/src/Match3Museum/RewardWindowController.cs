/*
 * When shown, creates the reward view on the popups layer and passes it the reward list and the
 * league from the arguments. When the close button fires, it closes with an Undefined result.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Leaderboards;
using Common;
using LocalizationSystem;
using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Shows the rewards its opener passes (Item) and the league they came with (AdditionalItem);
    /// the opener pays them.
    /// </summary>
    public class RewardWindowController : Window
    {
        public RewardWindowController(LogicAtomWindow windowType)
            : base(windowType)
        {
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            // Both args entries must be present and of these types. A missing key or a wrong type
            // throws after the view is created but before Init runs.
            CreateView<RewardWindow>(binder, "RewardWindow", GUILayer.Popups).Init((List<CelebrationRewardInfo>)args[TypeOfParam.Item], (GalleryLeagueDescription)args[TypeOfParam.AdditionalItem]);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // The predicate lets every close action through.
            binder.BindAction(EventSources.WND_REWARD_CLOSE, (s, s1) => true, HandleCloseClick);
        }

        private void HandleCloseClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
