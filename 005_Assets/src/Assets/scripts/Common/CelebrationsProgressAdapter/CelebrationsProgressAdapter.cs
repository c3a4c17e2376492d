namespace Assets.scripts.Common.CelebrationsProgressAdapter
{
    using Assets.External.Match3.scripts._impl.CelebrationsManager;
    using Assets.scripts.Common.PurchasableItems;
    using Assets.scripts.Common.RestorableInteractives;
    using Assets.scripts.Common.States;

    /// <summary>
    /// The progress adapter for celebrations. 
    /// </summary>
    public class CelebrationsProgressAdapter : ICelebrationsProgressAdapter
    {
        /// <summary>
        /// The purchasable items aggregator.
        /// </summary>
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;

        /// <summary>
        /// The restorations aggregator.
        /// </summary>
        private readonly global::Common.RestorableInteractives.IRestorationsAggregator _restorationsAggregator;
        
        /// <summary>
        /// The <see cref="Match3.TagNames"/> aggregator.
        /// </summary>
        private readonly ICelebrationTagManager _celebrationTagManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="CelebrationsProgressAdapter"/> class.
        /// </summary>
        /// <param name="purchasableItemsAggregator">The purchasable items aggregator.</param>
        /// <param name="restorationsAggregator">The restorations aggregator.</param>
        /// <param name="celebrationTagManager">The <see cref="Match3.TagNames"/> aggregator.</param>
        public CelebrationsProgressAdapter(
            IPurchasableItemsAggregator purchasableItemsAggregator,
            global::Common.RestorableInteractives.IRestorationsAggregator restorationsAggregator,
            ICelebrationTagManager celebrationTagManager)
        {
            this._purchasableItemsAggregator = purchasableItemsAggregator;
            this._restorationsAggregator = restorationsAggregator;
            this._celebrationTagManager = celebrationTagManager;
        }

        /// <summary>
        /// Gets the count of celebration progress.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <returns>Count of progress.</returns>
        public int GetProgress(CelebrationTypeInfo celebrationTypeInfo)
        {
            // A celebration with a restoration tag reports the restoration counter; otherwise the
            // count of bought items is used.
            if (this._celebrationTagManager.HasTag(celebrationTypeInfo, global::Match3.TagNames.InteractiveRestoration))
            {
                var restorationId = this._celebrationTagManager.GetTag(celebrationTypeInfo, global::Match3.TagNames.InteractiveRestoration);
                // The cast throws if the returned restoration is not an InteractiveRestoration;
                // only a null result falls back to bought items.
                var restoration = (InteractiveRestoration)this._restorationsAggregator.GetRestorationByTag(restorationId);
                if (restoration != null)
                {
                    return restoration.Counter.CurrentProgress;
                }
            }

            return this._purchasableItemsAggregator.CalculateBoughtPurchasableItems(celebrationTypeInfo);
        }
    }
}
