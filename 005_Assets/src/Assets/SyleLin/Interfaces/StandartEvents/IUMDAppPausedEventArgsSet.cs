/*
 * Pause event arguments: only gender and age, with their keys.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppPausedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
    }
}
