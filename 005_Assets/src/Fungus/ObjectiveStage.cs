namespace Fungus
{
    using Common;

    /// <summary>
    /// One stage of a level's objective in the progress config: the amount that completes it and
    /// the currency it is paid in.
    /// </summary>
    [System.Serializable]
    public class ObjectiveStage
    {
        public int _amountStartForComplete;

        public CurrencyItem RewardToStart;
    }
}
