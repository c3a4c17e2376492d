/*
 * Arguments when boost info is shown: level, the place it was opened from, the boost as
 * UMDBoostType under boost_name, and lives and hard and soft currency counts.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDBoostInfoPresentedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get; }
        [UMDOriginalName("place_from")] string PlaceFrom {get; }
        [UMDOriginalName("boost_name")] UMDBoostType BoostName {get; }
        [UMDOriginalName("lives")] int Lives {get; }
        [UMDOriginalName("hard_currency")] int HardCurrency {get; }
        [UMDOriginalName("soft_currency")] int SoftCurrency {get; }
    }
}
