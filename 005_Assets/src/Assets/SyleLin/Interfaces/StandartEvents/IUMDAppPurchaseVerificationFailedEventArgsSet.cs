/*
 * Arguments when a purchase fails verification: the SKU, whose key stays upper-case, the
 * transaction id, an int code under rc, and gender, age and level.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDAppPurchaseVerificationFailedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("SKU")] string Sku {get; }
        [UMDOriginalName("transaction_id")] string TransactionID {get; }
        [UMDOriginalName("rc")] int Rc {get; }
        [UMDOriginalName("level_number")] int LevelNumber {get; }
    }
}
