/*
 * Passes only once initialized and when the spent sum meets the base check's PassedWith condition.
 */
namespace Match3Museum {
    public class PurchaseSumCheck : PurchaseCheck {
        public PurchaseSumCheck(IShopManager shopManager, CheckData checkData) : base(shopManager, checkData) {
        }

        public override bool Passed() {
            return IsInited && PassedWith(SpentSum);
        }
    }
}
