/*
 * Gathers named extra rewards during a level, reports their sum and pays them once the level
 * manager reports a win.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Match3
{
    /// <summary>
    /// Pays every additional reward into the wallet, so it takes the reward route, when the level
    /// is won, and forgets them.
    /// </summary>
    public class M3Reward : IM3Reward
    {
        private readonly IPlayerWallet _playerWallet;
        private readonly Dictionary<string, CurrencyPack> _rewards = new Dictionary<string, CurrencyPack>();

        public M3Reward(IMatch3LevelManager match3LevelManager, IPlayerWallet playerWallet)
        {
            _playerWallet = playerWallet;
            match3LevelManager.AfterMetaGameWon += HandleAfterMetaGameWon;
        }

        public void SetAdditionalReward(string name, CurrencyPack reward)
        {
            // A second reward under the same name replaces the first instead of adding to it.
            _rewards[name] = reward;
        }

        public CurrencyPack AdditionalReward
        {
            get
            {
                // The sum is rebuilt on each read, so with no rewards set the result is an empty
                // pack.
                var total = new CurrencyPack();
                foreach (var reward in _rewards.Values)
                {
                    total.AppendPack(reward);
                }
                return total;
            }
        }

        private void HandleAfterMetaGameWon(object sender, EventArgsGeneric<GameResultType> e)
        {
            foreach (var reward in _rewards)
            {
                _playerWallet.Add(reward.Value, new CurrencyDiffMetaData(reward.Key), true);
            }
            // Clearing after paying keeps a later win from paying the same rewards again.
            _rewards.Clear();
        }
    }
}
