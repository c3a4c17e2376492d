/*
 * Defines purchasable item types and a ScriptableObject price table that is indexed by type once
 * Initialize runs.
 */
using System.Collections.Generic;
using UnityEngine;

public enum TypeOfPrice
{
    Undefined = 0,
    BoostBomb = 1,
    BoostLightning = 2,
    BoostLightningAndBomb = 3,
    Life = 4,
    Shovel = 5,
    AddMoves = 6,
}

namespace Common
{
    public interface IPricesConfig
    {
        void Initialize();
        Price GetPrice(TypeOfPrice tpPrice);
    }

    /// <summary>
    /// A struct, so every GetPrice result is a copy and editing it leaves the table unchanged.
    /// </summary>
    [System.Serializable]
    public struct Price
    {
        public TypeOfPrice typeOfPrice;
        public int priceCoins;
        public int count;

    }

    public class PricesConfig : ScriptableObject, IPricesConfig
    {
        #region Fields
        [SerializeField]
        private List<Price> _prices = new List<Price>();


        /// <summary>
        /// Lookup built from _prices by Initialize and empty until then.
        /// </summary>
        Dictionary<TypeOfPrice, Price> prices = new Dictionary<TypeOfPrice, Price>();
        #endregion Fields


        #region Methods:Public
        public void Initialize()
        {
            prices.Clear();
            for (int i = 0; i < _prices.Count; i++)
            {
                Price price = _prices[i];

                // Duplicate types overwrite, so the last list entry for a type wins.
                prices[price.typeOfPrice] = price;
            }
        }

        public Price GetPrice(TypeOfPrice tpPrice)
        {
            if (prices.ContainsKey(tpPrice))
            {
                return prices[tpPrice];        
            }

            // A missing type, or any call before Initialize, yields a Price with Undefined type,
            // zero coins and zero count.
            return default(Price);
        }
        #endregion
    }
}
