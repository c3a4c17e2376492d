/*
 * Level start arguments: gender, age and level number, keyed through UMDOriginalName.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppStartLevelEventArgsSet: IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
    }
}
