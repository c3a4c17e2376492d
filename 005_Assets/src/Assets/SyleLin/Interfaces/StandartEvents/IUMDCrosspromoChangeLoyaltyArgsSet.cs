/*
 * Loyalty change arguments: gender, age and a signed int delta.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    public interface IUMDCrosspromoChangeLoyaltyArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")] string Gender {get; }
        [UMDOriginalName("age")] int Age {get; }
        [UMDOriginalName("loyalty_delta")] int LoyaltyDelta {get; }
    }
}
