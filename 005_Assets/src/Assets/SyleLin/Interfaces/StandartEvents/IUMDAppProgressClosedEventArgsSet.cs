/*
 * Arguments for closing with progress: gender, age, level, currency, energy and progress. Unlike
 * the app-closed set, currency is one count rather than hard and soft.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppProgressClosedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get; }
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get; }
        [UMDOriginalName("progress")] int Progress {get; }
    }
}
