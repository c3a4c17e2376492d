/*
 * Mutable value type that carries details of a currency purchase: its source, amount, purchase
 * type and whether saving is needed.
 */
namespace Common
{
    public struct CurrencyPurchaseMetaData
    {
        private string _source;
        private int _boughtAmount;
        private string _purchaseType;
        private bool _saveNeeded;

        public CurrencyPurchaseMetaData(string source, int boughtAmount, string purchaseType, bool saveNeeded)
        {
            _source = source;
            _boughtAmount = boughtAmount;
            _purchaseType = purchaseType;
            _saveNeeded = saveNeeded;
        }

        /// <summary>
        /// Each read builds a new instance with source "game_flow", amount 1 and save needed. This
        /// differs from `default(CurrencyPurchaseMetaData)`, which has null strings, 0 and false.
        /// </summary>
        public static CurrencyPurchaseMetaData Default
        {
            get
            {
                return new CurrencyPurchaseMetaData("game_flow", 1, string.Empty, true);
            }
        }

        /// <summary>
        /// Setters change only the local copy, because this is a struct passed by value.
        /// </summary>
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public int BoughtAmount
        {
            get { return _boughtAmount; }
            set { _boughtAmount = value; }
        }

        public string PurchaseType
        {
            get { return _purchaseType; }
            set { _purchaseType = value; }
        }
        
        public bool SaveNeeded
        {
            get { return _saveNeeded; }
            set { _saveNeeded = value; }
        }
    }
}
