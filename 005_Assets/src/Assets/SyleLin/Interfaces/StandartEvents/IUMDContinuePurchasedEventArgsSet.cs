/*
 * Arguments for buying a continue: gender, age, level, currency and energy counts, the max opened
 * level, a continue type key, the hero level and a Facebook login flag.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDContinuePurchasedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get; }
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get; }
        [UMDOriginalName("max_opened_level")] int MaxOpenedLevel {get; }
        [UMDOriginalName("continue_type_key")] string ContinueTypeKey {get; }
        [UMDOriginalName("hero_level")] int HeroLevel {get; }
        /// <summary>
        /// Its key differs from level_number above, so both values are sent.
        /// </summary>
        [UMDOriginalName("current_level")] int CurrentLevel {get; }
        [UMDOriginalName("logged_in_fb")] bool LoggedInFb {get; }
    }
}
