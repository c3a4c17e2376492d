using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// One improvement option of an interactive object: whether it can be bought and whether it is.
    /// </summary>
    public class InteractiveObjectOptionInfo : ISerializableToRepository
    {
        public InteractiveObjectOptionInfo()
        {
        }

        public InteractiveObjectOptionInfo(bool isBought, bool isAvailable)
        {
            IsBought = isBought;
            IsAvailable = isAvailable;
        }

        public bool IsBought { get; private set; }
        public bool IsAvailable { get; private set; }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("isBought", IsBought);
            dic.Put("isAvailable", IsAvailable);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            IsBought = dic.Get("isBought", false);
            IsAvailable = dic.Get("isAvailable", false);
            return true;
        }
    }
}
