/*
 * Arguments for spending in-app currency: name and place of the purchase, the amount spent as an
 * int, plus gender, age and level number.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppCurrencySpentEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("name_of_purchase")] string NameOfPurchase {get; }
        [UMDOriginalName("place_of_purchase")] string PlaceOfPurchase {get; }
        [UMDOriginalName("currency_spent")] int CurrencySpent {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
    }
}
