/*
 * Launch event arguments: gender, age and level number, each with its key.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppLaunchedEventArgsSet: IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
    }
}
