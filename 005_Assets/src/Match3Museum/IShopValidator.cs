/*
 * Contract exposing only IsBusy, whether the validator is currently working.
 */
namespace Match3Museum
{
    public interface IShopValidator
    {
        bool IsBusy { get; }
    }
}
