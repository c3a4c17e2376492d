/*
 * Boost-use arguments: gender, age, level, currency and energy totals, the boost type, moves left
 * and the remaining objectives.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDBoostUsedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
        /// <summary>
        /// A combined currency count is sent alongside the separate hard and soft counts below.
        /// </summary>
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get; }
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get; }
        [UMDOriginalName("number_of_hard_currency")] int NumberOfHardCurrency {get; }
        [UMDOriginalName("number_of_soft_currency")] int NumberOfSoftCurrency {get; }
        [UMDOriginalName("type_of_boost")] UMDBoostType TypeOfBoost {get; }
        [UMDOriginalName("moves_left")] int MovesLeft {get; }
        /// <summary>
        /// An int array, the only array-typed argument among these sets.
        /// </summary>
        [UMDOriginalName("objectives_left")] int[] ObjectivesLeft {get; }
    }
}
