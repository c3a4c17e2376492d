/*
 * Holds a reward item name together with the celebration type it belongs to, both set at
 * construction.
 */
namespace Match3Museum
{
    using Assets.External.Match3.scripts._impl.CelebrationsManager;
    using JetBrains.Annotations;
    using Match3;

    public class CelebrationRewardSearchInfo
    {
        public CelebrationRewardSearchInfo(CelebrationRewardItemName itemName, [CanBeNull] CelebrationTypeInfo celebrationTypeInfo)
        {
            ItemName = itemName;
            CelebrationTypeInfo = celebrationTypeInfo;
        }

        public CelebrationRewardItemName ItemName { get; private set; }

        [CanBeNull]
        public CelebrationTypeInfo CelebrationTypeInfo { get; private set; }
    }
}
