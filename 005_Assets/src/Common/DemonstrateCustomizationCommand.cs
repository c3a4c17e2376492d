/*
 * Shows a character's wardrobe only when the player does not yet own the named appearance. If it
 * is owned, the command completes at once. Otherwise it queues an objective window on the Wardrobe
 * tab for that character, and it completes only when that queued scenario raises Finished. The
 * scenario waits until HUD is the top window and no level is loading, at priority Level5.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Match3Museum;
using UnityEngine;

namespace Common
{
    public class DemonstrateCustomizationCommand : Command
    {
        private readonly ICharactersCustomizationManager _customizationManager;
        private readonly IPoolManager _poolManager;
        private readonly IScenariosQueue _scenariosQueue;
        private readonly string _customizationName;

        public DemonstrateCustomizationCommand(ICharactersCustomizationManager customizationManager,
            IPoolManager poolManager, IScenariosQueue scenariosQueue, string customizationName)
        {
            _customizationManager = customizationManager;
            _poolManager = poolManager;
            _scenariosQueue = scenariosQueue;
            _customizationName = customizationName;
        }

        public override void Do()
        {
            // The ownership check happens when Do runs, not at construction, so an appearance
            // bought after the command was created skips the window.
            if (!_customizationManager.IsAppearanceOwned(_customizationName))
            {
                var scenario = _poolManager.Create<ShowWindowScenario>(LogicAtomWindow.OBJECTIVE_WINDOW,
                    new Dictionary<TypeOfParam, object>
                    {
                        {TypeOfParam.Item, ObjectiveTabsType.Wardrobe},
                        {TypeOfParam.Character, _customizationName}
                    }, false);
                
                // The handler is attached before the scenario is queued, so a Finished raised
                // during AddScenario still reaches OnDone.
                scenario.Finished += HandleScenarioFinished;
                
                _scenariosQueue.AddScenario(new ExtendedScenario(scenario,
                    new MultiplePopupCondition(new List<IScenarioCondition>
                    {
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoLoadingLevelCondition>()
                    }),
                    new ScenarioPriority(UIQueuePriority.Level5)));
            }
            else
            {
                // Nothing is queued here, so OnDone has to be called directly or the command would
                // never complete.
                OnDone();
            }
        }

        private void HandleScenarioFinished(object sender, EventArgs e)
        {
            OnDone();
        }
    }
}
