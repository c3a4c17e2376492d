/*
 * Counts down a target number of one item type as the level manager reports collected items. Run
 * subscribes to the ItemsCollected event and Stop unsubscribes. Each matching event lowers Amount
 * and raises a change notification. When Amount reaches zero, the objective detaches itself and
 * raises its done notification.
 */
using Common;
using LocalizationSystem;

namespace Match3
{
    public class MoveItemsObjective : Match3Objective
    {
        private readonly IMatch3LevelManager _levelManager;
        private readonly IMatchingHandler _mathingHandler;

        public MoveItemsObjective(int count,
            ItemType itemType,
            IMatch3LevelManager levelManager,
            IMatchingHandler mathingHandler,
            ILocalizationManager localizationManager,
            IResourcesManager resourcesManager)
            : base(localizationManager, resourcesManager)
        {
            // TotalAmount keeps the starting target while Amount is counted down from it.
            TotalAmount = count;
            Amount = count;
            ItemType = itemType;
            _mathingHandler = mathingHandler;
            _levelManager = levelManager;
        }

        public override void Run()
        {
            _levelManager.ItemsCollected += OnItemsCollected;
        }

        public override void Stop()
        {
            _levelManager.ItemsCollected -= OnItemsCollected;
        }

        public override TypeObjective TypeObjective => TypeObjective.weight;

        private void OnItemsCollected(object sender, EventArgsGeneric<ItemType, int> e)
        {
            // Events that arrive after completion are ignored, so they cannot trigger another done
            // notification.
            if (Amount == 0)
                return;
            if (e.SomeFirstObject == ItemType)
            {
                // A batch can overshoot: with 3 left and 5 collected, Amount stops at zero.
                Amount = System.Math.Max(Amount - e.SomeSecondObject, 0);
                OnChanged();
                if (Amount == 0)
                {
                    // Detaching here means completion does not depend on Stop being called.
                    _levelManager.ItemsCollected -= OnItemsCollected;
                    OnObjectiveDone();
                }
            }
        }
    }
}
