/*
 * ActivateRewards builds an event's reward list, marking as taken each reward whose needed amount
 * is already on record. UpdateRewards compares the event's progress with each reward's needed
 * amount, pays the rewards newly reached and records them as taken. Bought items update only their
 * own event, while any finished objective updates every active event. The taken amounts are kept
 * by the event's full name and saved; the reward lists themselves are not saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.CelebrationsProgressAdapter;
using Assets.scripts.Common.PurchasableItems;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Gives an event's rewards as its progress (bought items or restoration) reaches them; the
    /// amounts already given are saved per event under celebration_rewards.
    /// </summary>
    public class CelebrationRewardsManager : ICelebrationRewardsManager
    {
        private const string SaveKey = "celebration_rewards";
        private readonly ICelebrationsProgressAdapter _progressAdapter;
        private readonly IPlayerWallet _playerWallet;
        /// <summary>
        /// Keyed by the info object; only events whose rewards are activated appear here.
        /// </summary>
        private readonly Dictionary<CelebrationTypeInfo, List<CelebrationReward>> _rewards = new Dictionary<CelebrationTypeInfo, List<CelebrationReward>>();
        /// <summary>
        /// Keyed by full name, so the record of taken rewards outlives deactivation and serves a
        /// new info object with the same name.
        /// </summary>
        private readonly Dictionary<string, List<int>> _takenAmounts = new Dictionary<string, List<int>>();

        public CelebrationRewardsManager(ICelebrationsProgressAdapter progressAdapter, IPlayerWallet playerWallet,
            IPurchasableItemsAggregator purchasableItemsAggregator, IObjectivesManager objectivesManager, ISaveManager saveManager,
            IGameInitializator gameInitializator)
        {
            _progressAdapter = progressAdapter;
            _playerWallet = playerWallet;
            purchasableItemsAggregator.PurchasableItemBought += HandlePurchasableItemBought;
            // A bought objective is finished at once, while the item's bought event waits for the
            // story to rest.
            objectivesManager.FinishedObjective += HandleFinishedObjective;
            saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public event EventHandler RewardsReceived;
        public event EventHandler RewardsUpdated;

        public void ActivateRewards(CelebrationTypeInfo celebrationTypeInfo, List<CelebrationRewardFullInfo> rewards)
        {
            var taken = GetTakenAmounts(celebrationTypeInfo);
            // Rewards are matched to the record by needed amount, so rewards that share an amount
            // are marked taken together.
            _rewards[celebrationTypeInfo] = rewards.Select(r => new CelebrationReward(r) { IsTaken = taken.Contains(r.NeededAmount) }).ToList();
            // Anything the progress already reaches is paid at once.
            UpdateRewards(celebrationTypeInfo);
        }

        public void DeactivateRewards(CelebrationTypeInfo celebrationTypeInfo)
        {
            // The taken amounts stay recorded, so activating the event again pays nothing twice.
            _rewards.Remove(celebrationTypeInfo);
            RewardsUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void ResetRewards(CelebrationTypeInfo celebrationTypeInfo)
        {
            // Once the record is cleared, the next update can pay every reached reward again.
            _takenAmounts.Remove(celebrationTypeInfo.FullName);
            foreach (var reward in GetRewardListForCelebrationTypeInfo(celebrationTypeInfo))
            {
                reward.IsTaken = false;
                reward.CanTakeReward = false;
            }
            RewardsUpdated?.Invoke(this, EventArgs.Empty);
        }

        public List<CelebrationRewardFullInfo> GetRewardFullInfoList(CelebrationTypeInfo celebrationTypeInfo)
        {
            return GetRewardListForCelebrationTypeInfo(celebrationTypeInfo).Select(r => r.Info).ToList();
        }

        public List<CelebrationReward> GetRewardListForCelebrationTypeInfo(CelebrationTypeInfo celebrationTypeInfo)
        {
            List<CelebrationReward> rewards;
            // An event that is not active gets a fresh list that is never stored.
            return _rewards.TryGetValue(celebrationTypeInfo, out rewards) ? rewards : new List<CelebrationReward>();
        }

        private void HandlePurchasableItemBought(object sender, EventArgsGeneric<CelebrationTypeInfo> e)
        {
            UpdateRewards(e.SomeObject);
        }

        private void HandleFinishedObjective(object sender, EventArgsGeneric<IObjective> e)
        {
            // The keys are copied because handlers of the raised events can change the dictionary.
            foreach (var celebrationTypeInfo in _rewards.Keys.ToList())
            {
                UpdateRewards(celebrationTypeInfo);
            }
        }

        private void UpdateRewards(CelebrationTypeInfo celebrationTypeInfo)
        {
            var rewards = GetRewardListForCelebrationTypeInfo(celebrationTypeInfo);
            var progress = _progressAdapter.GetProgress(celebrationTypeInfo);
            var received = false;
            foreach (var reward in rewards)
            {
                // With progress 5 and needed amounts 3, 5 and 8, the first two can be taken and
                // the third cannot.
                reward.CanTakeReward = progress >= reward.Info.NeededAmount;
                if (reward.CanTakeReward && !reward.IsTaken)
                {
                    reward.IsTaken = true;
                    // Recorded before the currency is added; each newly reached reward adds its
                    // own pack to the wallet.
                    GetTakenAmounts(celebrationTypeInfo).Add(reward.Info.NeededAmount);
                    _playerWallet.Add(CurrencyPack.FromItem(reward.Info.CelebrationRewardInfo.Reward),
                        new CurrencyDiffMetaData("celebration_reward"), true);
                    received = true;
                }
            }
            // RewardsUpdated fires on every update, and RewardsReceived only when at least one
            // reward was paid.
            RewardsUpdated?.Invoke(this, EventArgs.Empty);
            if (received)
            {
                RewardsReceived?.Invoke(this, EventArgs.Empty);
            }
        }

        private List<int> GetTakenAmounts(CelebrationTypeInfo celebrationTypeInfo)
        {
            List<int> taken;
            if (!_takenAmounts.TryGetValue(celebrationTypeInfo.FullName, out taken))
            {
                // Created and stored on first use, so later additions reach the saved record.
                taken = _takenAmounts[celebrationTypeInfo.FullName] = new List<int>();
            }
            return taken;
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var data = new DataRepository();
            foreach (var pair in _takenAmounts)
            {
                data.Put(pair.Key, pair.Value);
            }
            e.SomeObject.Put(SaveKey, data);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Loading fills only the record, so active lists pick it up at their next
            // ActivateRewards.
            _takenAmounts.Clear();
            var data = e.SomeObject.GetNestedRepository(SaveKey);
            foreach (var key in data.Keys.ToList())
            {
                _takenAmounts[key] = data.Get(key, new List<int>());
            }
        }
    }
}
