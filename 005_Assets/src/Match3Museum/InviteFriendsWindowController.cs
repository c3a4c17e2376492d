/*
 * Controller for the invite-friends popup. Whichever button is pressed, it queues a scenario that
 * opens the objective window on its friends tab, and then it closes itself. The queued scenario
 * carries a combined condition and a priority, so the scenario queue decides when the objective
 * window appears, not the click.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class InviteFriendsWindowController : Window
    {
        private readonly IScenariosQueue _scenariosQueue;

        private readonly IPoolManager _poolManager;
        private IInviteFriendsWindow _inviteFriendsWindow;

        public InviteFriendsWindowController(LogicAtomWindow type, IScenariosQueue scenariosQueue, IPoolManager poolManager)
        {
            this._scenariosQueue = scenariosQueue;
            this._poolManager = poolManager;
        }

        public override bool IsModal => true;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.INVITE_FRIENDS_WINDOW;

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // OK and close lead to the same outcome.
            binder.BindAction(EventSources.WND_INVITE_FRIENDS_OK, (a, b) => true, this.OnCloseClick);
            binder.BindAction(EventSources.WND_INVITE_FRIENDS_CLOSE, (a, b) => true, this.OnCloseClick);
        }

        private void OnCloseClick(int obj)
        {
            // A pooled scenario is set up to open the objective window, with the Friends tab
            // passed as the Item argument.
            var friendsWindow = this._poolManager.Create<ShowWindowScenario>(LogicAtomWindow.OBJECTIVE_WINDOW,
                new Dictionary<TypeOfParam, object> { { TypeOfParam.Item, ObjectiveTabsType.Friends } }, true);
            
            // Four pooled condition objects are wrapped in one MultiplePopupCondition and given a
            // Level5 priority. The HUD is passed as the window the top-window condition checks
            // against.
            this._scenariosQueue.AddScenario(new ExtendedScenario(friendsWindow,
                new MultiplePopupCondition(new List<IScenarioCondition>
                {
                    this._poolManager.Create<AppLoadingFinishedCondition>(),
                    this._poolManager.Create<NoLoadingLevelCondition>(),
                    this._poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                    this._poolManager.Create<NoScenariosLockersCondition>()
                }), new ScenarioPriority(UIQueuePriority.Level5)));

            // The popup closes at once, and the queued scenario outlives it.
            this.Close(LogicAtomWindowResult.Undefined);
        }

        public override void Show(
            UIBinder<EventSources> binder,
            ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            this._inviteFriendsWindow = this.CreateView<InviteFriendsWindow>(binder, "InviteFriendsWindow", GUILayer.Popups);
        }
    }
}
