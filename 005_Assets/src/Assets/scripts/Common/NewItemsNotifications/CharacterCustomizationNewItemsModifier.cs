/*
 * Turns character customization events into new-item notifications: a customization becoming
 * available raises an added item, and switching the objective window to the wardrobe tab clears
 * the whole customization group. Both subscriptions need the objective window from the UI manager,
 * so they are made at once if the UI manager is already initialized, or deferred to its
 * Initialized event otherwise.
 */
using Common;
using Match3Museum;
using System;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public class CharacterCustomizationNewItemsModifier : BaseNewItemsModifier
    {
        private readonly ICharactersCustomizationManager _customizationManager;
        private IObjectiveWindowController _objectiveWindowController;

        public CharacterCustomizationNewItemsModifier(ICharactersCustomizationManager customizationManager, IUIManager uiManager)
        {
            _customizationManager = customizationManager;
            // Window lookup and subscriptions wait until the UI manager reports it is initialized.
            if (uiManager.IsInitialized)
            {
                InternalInitialize(uiManager);
            }
            else
            {
                uiManager.Initialized += HandleUiManagerInitialized;
            }
        }

        private void InternalInitialize(IUIManager uiManager)
        {
            _objectiveWindowController = uiManager.GetWindow(LogicAtomWindow.OBJECTIVE_WINDOW) as IObjectiveWindowController;
            _customizationManager.CustomizationAvailableStateChanged += HandleCustomizationAvailableStateChanged;
            _objectiveWindowController.TabChanged += HandleTabChanged;
        }

        private void HandleUiManagerInitialized(object sender, EventArgs e)
        {
            var uiManager = (IUIManager)sender;
            // Unsubscribing first lets this handler run once, so a later Initialized event cannot
            // subscribe the handlers a second time.
            uiManager.Initialized -= HandleUiManagerInitialized;
            InternalInitialize(uiManager);
        }

        private void HandleTabChanged(object sender, EventArgsGeneric<ObjectiveTabChangedInfo> e)
        {
            // Only a switch to the wardrobe tab clears the group; switches to any other tab change
            // nothing.
            if (e.SomeObject.To == ObjectiveTabsType.Wardrobe)
            {
                OnGroupRemoved(new EventArgsGeneric<NewItemTypes>(NewItemTypes.Customization));
            }
        }

        private void HandleCustomizationAvailableStateChanged(object sender, EventArgsGeneric<string, bool> e)
        {
            // Only a change to available adds an item, keyed by the event's string; becoming
            // unavailable raises nothing.
            if (e.SomeSecondObject)
            {
                OnAdded(new EventArgsGeneric<NewItemTypes, string>(NewItemTypes.Customization, e.SomeFirstObject));
            }
        }
    }
}
