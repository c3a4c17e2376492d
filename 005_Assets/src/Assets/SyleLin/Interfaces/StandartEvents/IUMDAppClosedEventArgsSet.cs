/*
 * Argument set for an app-closed event. Each property carries its snake_case key in
 * UMDOriginalName, so NumberOfHardCurrency is keyed number_of_hard_currency; soft and hard
 * currency are counted separately.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppClosedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get; }
        [UMDOriginalName("number_of_hard_currency")] int NumberOfHardCurrency {get; }
        [UMDOriginalName("number_of_soft_currency")] int NumberOfSoftCurrency {get; }
        [UMDOriginalName("progress")] int Progress {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
    }
}
