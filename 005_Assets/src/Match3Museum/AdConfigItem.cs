using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// One level range of the forced-ad config: from MinLevelInclusive up to MaxLevelExclusive an
    /// ad is shown every Frequency level events.
    /// </summary>
    public class AdConfigItem : ISerializableToRepository
    {
        public int MinLevelInclusive { get; private set; }
        public int MaxLevelExclusive { get; private set; }
        public int Frequency { get; private set; }

        public void Serialize(IDataRepository rep)
        {
            rep.Put("min_level", MinLevelInclusive);
            rep.Put("max_level", MaxLevelExclusive);
            rep.Put("frequency", Frequency);
        }

        public bool DeSerialize(IDataRepository rep)
        {
            MinLevelInclusive = rep.Get("min_level", 0);
            MaxLevelExclusive = rep.Get("max_level", 0);
            Frequency = rep.Get("frequency", 0);
            return true;
        }
    }
}
