/*
 * Holds the metadata key marking the Jurassic hall initial reward.
 */
namespace Common.Celebrations
{
    public static class CurrencyMetaDataNames
    {
        public const string JurassicHallInitialReward = "jurassic_hall_initial_reward";
    }
}
