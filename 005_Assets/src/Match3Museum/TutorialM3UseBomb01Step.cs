/*
 * A match-3 tutorial step that queues itself with the tutorial manager when items are collected on
 * the level named in its data. When started, it shows a mask and the tutorial window. It finishes
 * only when the tutorial close button raises an event. The validation override rejects every event
 * it is asked about, so the step reaches OnDone only through the close-button handler.
 */
namespace Match3Museum
{
    using System.Collections.ObjectModel;
    using UnityEngine;
    using Common;
    using Match3;

    public class TutorialM3UseBomb01Step : Tutorial
    {
        private readonly IPlayerProgress _playerData;
        private readonly IMaskUIController _maskUIController;
        private readonly IPositionConverter _positionConverter;
        private readonly IMatchingHandler _matchingHandler;
        private readonly IMatch3ObjectivesManager _match3ObjectivesManager;
        private readonly IMatch3LevelManager _levelManager;

        public TutorialM3UseBomb01Step(TutorialSteps tutorStep, TutorialStepData data, IMaskUIController maskUIController, IPositionConverter positionConverter, IUIManager uiManager, IMatchingHandler matchingHandler,
            IPlayerProgress playerData, IMatch3ObjectivesManager match3ObjectivesManager, IConfigs config, IMatch3LevelManager levelManager)
        {
            TutorialSteps = tutorStep;
            _data = data;
            _maskUIController = maskUIController;
            _positionConverter = positionConverter;
            _matchingHandler = matchingHandler;
            _levelManager = levelManager;
            // Subscribed in the constructor, so the step can be queued before OnStart runs;
            // it is unsubscribed once the step has been queued.
            _levelManager.ItemsCollected += OnItemsCollected;
            _playerData = playerData;
            _match3ObjectivesManager = match3ObjectivesManager;
        }


        public override void OnStart()
        {
            ReadOnlyCollection<IMatch3Objective> objectives = _match3ObjectivesManager.GetObjectives();
            // With no objectives, OnStart returns before subscribing or showing anything, so no
            // mask appears and this step never calls OnDone.
            if (objectives.Count == 0)
            {
                return;
            }


            // Looks up the first objective's element in the match-3 task group, using its item
            // type as the index, and converts that point to local UI space.
            Vector3 target = _UIManager.GetPointElement(LogicAtomWindow.MATCH3_WINDOW,
              EventSources.WND_MATCH3_TASK_GROUP, (int)objectives[0].ItemType);
             target = _positionConverter.ConvertWorldUIToLocalUI(target);

            // The close handler is attached before the window is shown, so a close click cannot
            // arrive unobserved, and the handler detaches itself.
            _UIManager.EventFromEventSource += OnEventFromEventSource;
            _maskUIController.Show();
            ShowWindow(Vector3.zero);
        }

        public override void ValidateEventFromEventSource(object sender, EventArgsGeneric<EventSources, int, EventSourceData> e)
        {
            // Each event passed through validation is marked as failed, whatever its source, index
            // or data.
            e.Object3.reason = Reason.Fail;
        }

        private void OnItemsCollected(object sender, EventArgsGeneric<ItemType, int> e)
        {
            // Collections on any other player level are ignored and leave the subscription in
            // place, so a later collection on the matching level can still queue the step.
            if (_playerData.PlayerLevel == _data.playerLevel)
            {
                _levelManager.ItemsCollected -= OnItemsCollected;
                _TutorialManager.AddCommand(this);
            }
        }

        private void OnEventFromEventSource(object sender, EventArgsGeneric<EventSources> e)
        {
            // Other event sources are ignored. On close, the handler unsubscribes, hides the mask
            // shown in OnStart and completes the step.
            if (e.SomeObject == EventSources.WND_TUTORIAL_BTN_CLOSE)
            {
                _UIManager.EventFromEventSource -= OnEventFromEventSource;
                _maskUIController.Hide();
                OnDone();

            }
        }
    }
}
