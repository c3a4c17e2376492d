
/*
 * Shop item base that keeps the best-value and most-popular flags in its own fields once they are
 * enabled.
 */
namespace Match3Museum {
    public abstract class ShopItemWithFlagsBase : ShopItemBase {
        private bool _isBestValue;
        private bool _isMostPopular;

        public override bool IsBestValue => _isBestValue;

        public override bool IsMostPopular => _isMostPopular;
        
        protected ShopItemWithFlagsBase() {
        }

        /// <summary>
        /// The flag is only ever set to true here; nothing in this class clears it.
        /// </summary>
        public override void SetBestPriceEnabled() {
            base.SetBestPriceEnabled();
            _isBestValue = true;
        }

        public override void SetMostPopularEnabled() {
            base.SetMostPopularEnabled();
            _isMostPopular = true;
        }
    }
}
