/*
 * Real-money purchase arguments: MoneySpent is a double, unlike the int currency amounts in the
 * other sets.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppPurchaseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("name_of_purchase")] string NameOfPurchase {get; }
        [UMDOriginalName("place_of_purchase")] string PlaceOfPurchase {get; }
        [UMDOriginalName("money_spent")] double MoneySpent {get; }
        [UMDOriginalName("transaction_id")] string TransactionID {get; }
        /// <summary>
        /// Sent under purchase_verification_passed alongside the transaction id above.
        /// </summary>
        [UMDOriginalName("purchase_verification_passed")] bool PurchaseVerificationPassed {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
    }
}
