/*
 * Checks the average spend per purchase, computed from PurchaseCheck's totals.
 */
namespace Match3Museum {
    public class PurchaseAvgCheck : PurchaseCheck {
        public PurchaseAvgCheck(IShopManager shopManager, CheckData checkData) : base(shopManager, checkData) {
        }

        public override bool Passed() {
            return IsInited && PassedWith(SpentAvg);
        }

        /// <summary>
        /// Zero purchases yield 0 instead of dividing by zero; a sum of 30 over 4 purchases gives
        /// 7.5.
        /// </summary>
        private float SpentAvg => PurchasesCount <= 0 ? 0 : SpentSum / PurchasesCount;
    }
}
