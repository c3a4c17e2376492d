using Common;

namespace Match3Museum
{
    /// <summary>
    /// An objective's own copy of a stage of its config.
    /// </summary>
    public class ObjectiveStageData
    {
        public int AmountStartForComplete { get; private set; }

        public CurrencyItem RewardToStart { get; private set; }

        public bool DeSerialize(IDataRepository repository)
        {
            AmountStartForComplete = repository.Get("amount_start_for_complete", 0);
            RewardToStart = repository.Get<CurrencyItem>("reward_to_start");
            return true;
        }
    }
}
