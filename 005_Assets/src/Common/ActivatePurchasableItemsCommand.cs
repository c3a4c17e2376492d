/*
 * A command that, when run, registers purchasable items for one story chain and celebration with
 * an aggregator. It passes on the sprite name postfixes for incomplete and complete objectives and
 * the currency type, then reports completion at once.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Match3Museum;

namespace Common
{
    public class ActivatePurchasableItemsCommand : Command
    {
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly StoryChainType _storyChainType;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;
        private readonly string _spritePostfixForIncompleteObjectives;
        private readonly string _spritePostfixForCompleteObjectives;
        private readonly CurrencyItemType _currencyItemType;

        /// <summary>
        /// All arguments are stored as given; none is checked or used until Do runs.
        /// </summary>
        public ActivatePurchasableItemsCommand(IPurchasableItemsAggregator purchasableItemsAggregator, StoryChainType storyChainType, CelebrationTypeInfo celebrationTypeInfo, string spritePostfixForIncompleteObjectives, string spritePostfixForCompleteObjectives, CurrencyItemType currencyItemType)
        {
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _storyChainType = storyChainType;
            _celebrationTypeInfo = celebrationTypeInfo;
            _spritePostfixForIncompleteObjectives = spritePostfixForIncompleteObjectives;
            _spritePostfixForCompleteObjectives = spritePostfixForCompleteObjectives;
            _currencyItemType = currencyItemType;
        }

        public override void Do()
        {
            _purchasableItemsAggregator.AddPurchasableItems(_storyChainType, _celebrationTypeInfo, 
                _spritePostfixForIncompleteObjectives, _spritePostfixForCompleteObjectives, _currencyItemType);
            // OnDone is called right after the aggregator returns, so the command finishes within
            // the same Do call.
            OnDone();
        }
    }
}
