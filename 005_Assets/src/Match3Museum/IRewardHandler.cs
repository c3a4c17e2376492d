/*
 * Contract to check whether a currency item can be added and to add it.
 */
namespace Match3Museum
{
	using Common;

	public interface IRewardHandler
    {
        bool CanAddReward(CurrencyItem currencyItem);

        void AddReward(CurrencyItem currencyItem, string source = "");
    }
}
