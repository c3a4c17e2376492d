/*
 * Banner shown arguments: level number and the banner type as a string.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDBannerPresentedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get; }
        [UMDOriginalName("banner_type")] string BannerType {get; }
    }
}
