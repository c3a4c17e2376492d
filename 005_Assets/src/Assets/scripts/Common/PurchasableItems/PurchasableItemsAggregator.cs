namespace Assets.scripts.Common.PurchasableItems
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.External.Match3.scripts._impl.CelebrationsManager;
    using global::Common;
    using Match3Museum;
    using UnityEngine;

    /// <summary>
    /// The realization of <see cref="IPurchasableItemsAggregator"/>.
    /// </summary>
    public class PurchasableItemsAggregator : IPurchasableItemsAggregator
    {
        /// <summary>
        /// The dictionary of purchasable items.
        /// </summary>
        private Dictionary<CelebrationTypeInfo, PurchasableItemsInfo> _purchasableItems = new Dictionary<CelebrationTypeInfo, PurchasableItemsInfo>();

        /// <summary>
        /// The objectives manager.
        /// </summary>
        private readonly IObjectivesManager _objectivesManager;

        /// <summary>
        /// The progress config.
        /// </summary>
        private readonly IProgressConfig _progressConfig;

        /// <summary>
        /// The player progress.
        /// </summary>
        private readonly IPlayerProgress _playerProgress;

        /// <summary>
        /// The fungus flow.
        /// </summary>
        private readonly Fungus.IFlowchart _flowchart;

        /// <summary>
        /// The last bought item id.
        /// </summary>
        private string _lastBoughtItemId;

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchasableItemsAggregator"/> class.
        /// </summary>
        /// <param name="objectivesManager">The objective manager.</param>
        /// <param name="progressConfig">The progress config.</param>
        /// <param name="playerProgress">The player progress.</param>
        /// <param name="flowchart">The fungus flow.</param>
        public PurchasableItemsAggregator(IObjectivesManager objectivesManager, IProgressConfig progressConfig, IPlayerProgress playerProgress, Fungus.IFlowchart flowchart)
        {
            this._objectivesManager = objectivesManager;
            this._progressConfig = progressConfig;
            this._playerProgress = playerProgress;
            this._flowchart = flowchart;

            // Any objective load, add or finish, and any change of the current task, recompute
            // availability and bought state for every registered celebration.
            this._objectivesManager.ObjectivesLoaded += HandleObjectivesLoaded;
            this._objectivesManager.AddedObjective += HandleObjectivesLoaded;
            this._objectivesManager.FinishedObjective += HandleObjectivesLoaded;
            this._playerProgress.CurrentTaskChanged += this.HandleObjectivesLoaded;
        }

        /// <summary>
        /// Fired when purchasable items changed.
        /// </summary>
        public event EventHandler PurchasableItemsChanged;

        /// <summary>
        /// Fired when info about item has been updated.
        /// </summary>
        public event EventHandler<EventArgsGeneric<CelebrationTypeInfo>> PurchasableItemBought;

        /// <summary>
        /// Fired when purchase was successfully.
        /// </summary>
        public event EventHandler<EventArgsGeneric<CurrencyDiffMetaData, int>> EventPurchase;

        /// <summary>
        /// Handles the objectives loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void HandleObjectivesLoaded(object sender, EventArgs e)
        {
            this.UpdatePurchasableItems();
        }

        /// <summary>
        /// Updates the purchasable items.
        /// </summary>
        private void UpdatePurchasableItems()
        {
            foreach (var purchasableItems in this._purchasableItems)
            {
                this.CheckIsPurchaseAvailable(purchasableItems.Value);
            }
        }

        /// <summary>
        /// Checks the is purchase available.
        /// </summary>
        /// <param name="purchasableItems">The purchasable items.</param>
        private void CheckIsPurchaseAvailable(PurchasableItemsInfo purchasableItems)
        {
            var chainType = purchasableItems.StoryChainType;

            // Takes the first current objective whose level belongs to this chain; levels with no
            // progress info are skipped to avoid a null dereference.
            var lastObjective = this._objectivesManager.GetCurrentObjectives().Where(o => this._progressConfig.GetLevelProgressInfo(o.ObjectiveType) != null && this._progressConfig.GetLevelProgressInfo(o.ObjectiveType).ChainType == chainType).FirstOrDefault();
            var currentTask = this._playerProgress.GetCurrentTask(chainType);
            var previousItemWasAvaible = false;
            // Levels are walked in GlobalNumber order, and the bought and available flags depend
            // on that order.
            var levelsInfos = this._progressConfig.GetLevelsInfoByChapter(chainType, 0).OrderBy(k => k.GlobalNumber);
            var needSkipChecking = false;
            foreach (var levelProgressInfo in levelsInfos)
            {
                if (!previousItemWasAvaible)
                {
                    // With no current task and no objective in this chain, the flag starts true,
                    // so no item is marked bought.
                    if (currentTask == null && lastObjective == null)                                 
                    {                                                                           
                        //ensure for new player                                                      
                        previousItemWasAvaible = true;                                                
                    }
                    else if (currentTask != null && lastObjective == null && levelProgressInfo.ObjectiveType == currentTask && levelsInfos.Last() == levelProgressInfo)
                    {
                        //last task with skip == true                                               
                        previousItemWasAvaible = false;                                               
                    }
                    else                                                                        
                    {
                        // Before the current task is reached, items count as bought. From the
                        // current task on, the flag stays true, so later items are not bought.
                        previousItemWasAvaible = levelProgressInfo.ObjectiveType == currentTask;

                        // If the current task's objective is already finished, that item itself
                        // counts as bought. needSkipChecking then turns the flag back on after
                        // this item, so the following items are not bought.
                        if (previousItemWasAvaible && this._objectivesManager.IsObjectiveFinished(levelProgressInfo.ObjectiveType))
                        {
                            previousItemWasAvaible = false;
                            needSkipChecking = true;
                        }
                    }
                }

                // Only one item can be purchasable: the one matching the chain's active objective,
                // reached at or after the current task.
                var isAvaibleForPurchase = previousItemWasAvaible && lastObjective != null && lastObjective.ObjectiveType == levelProgressInfo.ObjectiveType;

                // Find returns null if the chain has a level with no matching item; items are
                // built from the same level list in AddPurchasableItems, so each level gets one.
                var celebrationPurchasableItem = purchasableItems.PurchasableItemsList.Find(t => t.Id == levelProgressInfo.ObjectiveType);
                celebrationPurchasableItem.SetIsAvailableForPurchase(isAvaibleForPurchase);
                celebrationPurchasableItem.SetIsBought(!previousItemWasAvaible);

                if (needSkipChecking)
                {
                    previousItemWasAvaible = true;
                }
            }
            
        }

        /// <summary>
        /// Adds the purchasable items.
        /// </summary>
        /// <param name="storyChainType">The story chain type.</param>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <param name="spritePostfixForIncompleteObjectives">The sprite postfix for incomplete objectives.</param>
        /// <param name="spritePostfixForCompleteObjectives">The sprite postfix for complete objectives.</param>
        /// <param name="currencyRewardType">The currency reward type.</param>
        public void AddPurchasableItems(
            StoryChainType storyChainType,
            CelebrationTypeInfo celebrationTypeInfo,
            string spritePostfixForIncompleteObjectives,
            string spritePostfixForCompleteObjectives,
             CurrencyItemType currencyRewardType)
        {
            // Uses the same chapter-0 level list and ordering as CheckIsPurchaseAvailable, so
            // there is one item per level.
            var levelsInfos = this._progressConfig.GetLevelsInfoByChapter(storyChainType, 0).OrderBy(k => k.GlobalNumber);

            var purchasableItemsList = new List<ICelebrationPurchasableItem>();
            foreach (var progressInfo in levelsInfos)
            {
                // The price is the sum of _amountStartForComplete over stages whose start reward
                // uses the given currency. For example, stages of 10 and 5 in that currency plus 7
                // in another give 15.
                int stageResult(Fungus.ObjectiveStage i) => i.RewardToStart.CurrencyType == currencyRewardType ? i._amountStartForComplete : 0;
                purchasableItemsList.Add(new CelebrationPurchasableItem(progressInfo.Stages.Sum(stageResult), progressInfo.ShortDescriptionKey, progressInfo.ShortDescription, currencyRewardType, progressInfo.ObjectiveType, storyChainType, spritePostfixForIncompleteObjectives, spritePostfixForCompleteObjectives));
            }
            
            // Registering again for the same celebration replaces its previous item list.
            this._purchasableItems[celebrationTypeInfo] = new PurchasableItemsInfo(purchasableItemsList, storyChainType);

            // State is computed immediately so listeners notified on the next line see correct
            // flags.
            this.CheckIsPurchaseAvailable(this._purchasableItems[celebrationTypeInfo]);
            this.OnPurchasableItemsChanged();
        }

        /// <summary>
        /// Removes the purchasable items.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        public void RemovePurchasableItems(CelebrationTypeInfo celebrationTypeInfo)
        {
            // Removing raises no PurchasableItemsChanged.
            this._purchasableItems.Remove(celebrationTypeInfo);
        }

        /// <summary>
        /// Gets the purchasable items.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <returns>
        /// The purchasable items.
        /// </returns>
        public List<ICelebrationPurchasableItem> GetPurchasableItems(CelebrationTypeInfo celebrationTypeInfo)
        {
            // An unknown celebration yields a new empty list, not the stored one, so adding to it
            // has no effect.
            return !this._purchasableItems.ContainsKey(celebrationTypeInfo) ? 
                new List<ICelebrationPurchasableItem>() : 
                this._purchasableItems[celebrationTypeInfo].PurchasableItemsList;
        }

        /// <summary>
        /// Calculates the bought purchasable items.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <returns>count of purchased items</returns>
        public int CalculateBoughtPurchasableItems(CelebrationTypeInfo celebrationTypeInfo)
        {
            // The count reflects the IsBought flags from the last CheckIsPurchaseAvailable run.
            return this.GetPurchasableItems(celebrationTypeInfo).Count(t => t.IsBought);
        }

        /// <summary>
        /// Determines whether this instance [can handle purchased item] the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public bool CanHandlePurchasedItem(string name)
        {
            foreach (var objectiveHandlerInfo in this._purchasableItems)
            {
                foreach (var celebrationPurchasableItem in objectiveHandlerInfo.Value.PurchasableItemsList)
                {
                    if (celebrationPurchasableItem.Id == name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// get purchase item handler
        /// </summary>
        /// <param name="name">item name</param>
        /// <returns></returns>
        public ObjectiveHandlerInfo GetHandlerPurchasedItemInfo(string name)
        {
            if (this.CanHandlePurchasedItem(name))
            {
                foreach (var objectiveHandlerInfo in this._purchasableItems)
                {
                    foreach (var celebrationPurchasableItem in objectiveHandlerInfo.Value.PurchasableItemsList)
                    {
                        if (celebrationPurchasableItem.Id == name)
                        {
                            // Item ids are matched across all celebrations, and the first match
                            // wins; with shared ids, the celebration is chosen by dictionary
                            // enumeration order.
                            return new ObjectiveHandlerInfo(objectiveHandlerInfo.Key, celebrationPurchasableItem);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Handles the purchased item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="diffMetadata">diff metadata</param>
        /// <param name="price">Total price</param>
        public void HandlePurchasedItem(
            string name, 
            CurrencyDiffMetaData diffMetadata, 
            int price)
        {
            // The purchase event is raised before the item is resolved, even when the name matches
            // no item.
            this.OnEventPurchase(diffMetadata, price);

            var item = this.GetHandlerPurchasedItemInfo(name);
            
            // A name matching no item yields null here, and the overload dereferences it.
            this.HandlePurchasedItem(item);
        }

        /// <summary>
        /// Handles the purchased item.
        /// </summary>
        /// <param name="item">The item.</param>
        public virtual void HandlePurchasedItem(ObjectiveHandlerInfo item)
        {
            // Skips every current objective whose level is in the item's chain and is the bought
            // item's objective.
            var objectivesToSkip = this._objectivesManager.GetCurrentObjectives().Where(
                o => this._progressConfig.GetLevelProgressInfo(o.ObjectiveType) != null && 
                  this._progressConfig.GetLevelProgressInfo(o.ObjectiveType).ChainType == item.CelebrationPurchasableItem.StoryChainType &&
                  this._progressConfig.GetLevelProgressInfo(o.ObjectiveType).ObjectiveType == item.CelebrationPurchasableItem.Id);
            foreach (var objective in objectivesToSkip)
            {
                objective.Skip();
            }
            
            this._lastBoughtItemId = item.CelebrationPurchasableItem.Id;
            // Remove before adding so repeated purchases keep exactly one subscription; only the
            // last bought id is remembered.
            this._flowchart.BeforeRestingStateChanged -= this.FlowchartOnRestingStateChangedAfterHandlePurchasedItem;
            this._flowchart.BeforeRestingStateChanged += this.FlowchartOnRestingStateChangedAfterHandlePurchasedItem;
        }
        
        /// <summary>
        /// Flowcharts the on resting state changed after handle purchased item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgsGeneric{Boolean}"/> instance containing the event data.</param>
        private void FlowchartOnRestingStateChangedAfterHandlePurchasedItem(object sender, EventArgsGeneric<bool> e)
        {
            // Bought is reported only when the flowchart enters resting, and the handler then
            // detaches itself, so it fires once per purchase.
            if (e.SomeObject)
            {
                this.OnPurchasableItemBought(
                    new EventArgsGeneric<CelebrationTypeInfo>(this.FindCelebrationTypeInfoByItem(this._lastBoughtItemId)));

                this._flowchart.BeforeRestingStateChanged -= this.FlowchartOnRestingStateChangedAfterHandlePurchasedItem;
            }
        }
        
        /// <summary>
        /// Finds the celebration type info by item.
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <returns>The <see cref="CelebrationTypeInfo"/> instance.</returns>
        private CelebrationTypeInfo FindCelebrationTypeInfoByItem(string itemId)
        {
            foreach (var objectiveHandlerInfo in this._purchasableItems)
            {
                foreach (var celebrationPurchasableItem in objectiveHandlerInfo.Value.PurchasableItemsList)
                {
                    if (celebrationPurchasableItem.Id == itemId)
                    {
                        return objectiveHandlerInfo.Key;
                    }
                }
            }

            // For an id not in any celebration, the default value is returned and is passed to
            // listeners.
            return default(CelebrationTypeInfo);
        }

        /// <summary>
        /// Called when [purchasable items changed].
        /// </summary>
        protected virtual void OnPurchasableItemsChanged()
        {
            var handler = this.PurchasableItemsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when [purchasable item bought].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnPurchasableItemBought(EventArgsGeneric<CelebrationTypeInfo> e)
        {
            var handler = this.PurchasableItemBought;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        
        /// <summary>
        /// Called when purchasing.
        /// </summary>
        /// <param name="diffMetadata">diff metadata</param>
        /// <param name="price">Total price</param>
        private void OnEventPurchase(
            CurrencyDiffMetaData diffMetadata, 
            int price)
        {
            var handler = this.EventPurchase;
            if (handler != null)
            {
                handler(this, new EventArgsGeneric<CurrencyDiffMetaData, int>(diffMetadata, price));
            }
        }
    }
}
