using System.Collections.Generic;
using Common;

namespace Match3
{
    public class M3Reward : IM3Reward
    {
        private readonly Dictionary<string, CurrencyPack> _rewards = new Dictionary<string, CurrencyPack>();

        public void SetAdditionalReward(string name, CurrencyPack pack)
        {
            _rewards[name] = pack ?? new CurrencyPack();
        }

        public CurrencyPack AdditionalReward
        {
            get
            {
                var total = new CurrencyPack();
                foreach (var pack in _rewards.Values)
                {
                    total.AppendPack(pack);
                }
                return total;
            }
        }
    }
}
