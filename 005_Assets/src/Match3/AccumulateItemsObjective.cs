using Common;
using LocalizationSystem;

namespace Match3
{
    /// <summary>
    /// Counts up the items of one type collected on a level, paid out as a currency; it has no
    /// target, so it never holds back the win.
    /// </summary>
    public class AccumulateItemsObjective : Match3Objective
    {
        private readonly IMatch3LevelManager _levelManager;
        private int _amountCollected;

        public AccumulateItemsObjective(ItemType itemType,
            CurrencyItemType currencyItemType,
            IMatch3LevelManager levelManager,
            ILocalizationManager localizationManager,
            IResourcesManager resourcesManager)
            : base(localizationManager, resourcesManager)
        {
            ItemType = itemType;
            _levelManager = levelManager;
        }

        public override TypeObjective TypeObjective => TypeObjective.accumulate;

        public override int AmountCollected => _amountCollected;

        public override void Run()
        {
            _levelManager.ItemsCollected += OnItemsCollected;
        }

        public override void Stop()
        {
            _levelManager.ItemsCollected -= OnItemsCollected;
        }

        private void OnItemsCollected(object sender, EventArgsGeneric<ItemType, int> e)
        {
            if (e.SomeFirstObject == ItemType)
            {
                _amountCollected += e.SomeSecondObject;
                OnChanged();
            }
        }
    }
}
