/*
 * Resume event arguments: gender and age, the same as the pause set.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppResumedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
    }
}
