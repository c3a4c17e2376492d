/*
 * Extension methods on IPlayerWallet, each reading the balance of one fixed currency by passing
 * that CurrencyItemType to GetAmountByCurrency. Callers can then ask for a named balance without
 * repeating the enum value.
 */
using Common;

namespace Match3Museum
{
    public static class PlayerWalletExtensions
    {
        public static int GetStarsAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Stars);
        }

        public static int GetDyeAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Dye);
        }

        public static int GetCoinsAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Coins);
        }

        public static int GetLivesAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Lives);
        }

        /// <summary>
        /// GalleryLives is a separate currency, so this balance is read apart from the one returned
        /// by GetLivesAmount.
        /// </summary>
        public static int GetGalleryLivesAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.GalleryLives);
        }

        public static int GetDinoEggsAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.DinoEggs);
        }

        /// <summary>
        /// Named Count rather than Amount, but it reads the Bats balance in the same way as the
        /// other methods.
        /// </summary>
        public static int GetBatsCount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Bats);
        }

        public static int GetHeartsAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Hearts);
        }

        public static int GetSnowFlakesAmount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Snowflakes);
        }

        /// <summary>
        /// Snowflakes2019 is a separate currency from Snowflakes, so the two balances are read
        /// separately.
        /// </summary>
        public static int GetSnowFlakes2019Amount(this IPlayerWallet wallet)
        {
            return wallet.GetAmountByCurrency(CurrencyItemType.Snowflakes2019);
        }
    }
}
