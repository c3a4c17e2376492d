/*
 * Single call that opens the rate-us window.
 */
namespace Common
{
    public interface IRateUsController
    {
        void OpenRateUs();
    }
}
