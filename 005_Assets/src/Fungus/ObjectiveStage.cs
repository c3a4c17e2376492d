namespace Fungus
{
    using Common;
    using Match3Museum;

    /// <summary>
    /// One stage of a level's objective in the progress config: the amount that completes it and
    /// the currency it is paid in.
    /// </summary>
    [System.Serializable]
    public class ObjectiveStage
    {
        public int _amountStartForComplete;

        public CurrencyItem RewardToStart;

        public void Serialize(IDataRepository repository)
        {
            repository.Put("amount_start_for_complete", _amountStartForComplete);
            repository.Put("reward_to_start", RewardToStart);
        }
    }
}
