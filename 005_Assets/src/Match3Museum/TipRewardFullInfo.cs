using System.Collections.Generic;

namespace Match3Museum
{
    /// <summary>
    /// The reward lines shown in one reward tip; the list is kept as given.
    /// </summary>
    public class TipRewardFullInfo
    {
        public TipRewardFullInfo(List<TipRewardWithImageInfo> items)
        {
            Items = items;
        }

        public List<TipRewardWithImageInfo> Items { get; private set; }
    }
}
