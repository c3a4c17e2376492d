/*
 * Builds CurrencyPack values from plain integer amounts: each method puts one or two CurrencyItem
 * entries in a new list and passes it to the CurrencyPack constructor. Each call creates its own
 * list and pack, so calls share no state.
 */
using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// No amount is checked here, so zero or negative values reach CurrencyItem unchanged.
	/// </summary>
	public static class CurrencyItemsHelper
	{
        public static CurrencyPack FromStars(int stars)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Stars, stars));
            return new CurrencyPack(items);
        }

        public static CurrencyPack FromDye(int dye)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Dye, dye));
            return new CurrencyPack(items);
        }

        public static CurrencyPack FromDoubloons(int doubloons)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Doubloons, doubloons));
            return new CurrencyPack(items);
        }

        /// <summary>
        /// This is the only factory that adds two items, stars first and then money. Money is
        /// stored under the Coins type, so FromStarsAndMoney(3, 50) yields [Stars 3, Coins 50],
        /// with the same Coins type that FromCoins uses.
        /// </summary>
        public static CurrencyPack FromStarsAndMoney(int stars, int money)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Stars, stars));
            items.Add(new CurrencyItem(CurrencyItemType.Coins, money));
            return new CurrencyPack(items);
        }

        public static CurrencyPack FromHearts(int hearts)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Hearts, hearts));
            return new CurrencyPack(items);
        }

        public static CurrencyPack FromBats(int bats)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Bats, bats));
            return new CurrencyPack(items);
        }

        /// <summary>
        /// The enum member name is used as it stands.
        /// </summary>
        public static CurrencyPack FromSnowflakes2019(int snowflakes)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Snowflakes2019, snowflakes));
            return new CurrencyPack(items);
        }
        
        /// <summary>
        /// The eggs amount is stored under the DinoEggs type.
        /// </summary>
        public static CurrencyPack FromEggs(int eggs)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.DinoEggs, eggs));
            return new CurrencyPack(items);
        }

        public static CurrencyPack FromLives(int lives)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Lives, lives));
            return new CurrencyPack(items);
        }

        /// <summary>
        /// FromCoins(50) gives the same Coins item as the money part of FromStarsAndMoney(0, 50),
        /// but without the Stars entry.
        /// </summary>
        public static CurrencyPack FromCoins(int coins)
        {
            List<CurrencyItem> items = new List<CurrencyItem>();
            items.Add(new CurrencyItem(CurrencyItemType.Coins, coins));
            return new CurrencyPack(items);
        }
    }
}
