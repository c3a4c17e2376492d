/*
 * Passes only when the check is inited and PassedWith accepts at least one counted purchase.
 */
namespace Match3Museum {
    public class WasPurchaseCheck : PurchaseCheck {
        public WasPurchaseCheck(IShopManager shopManager, CheckData checkData) : base(shopManager, checkData) {
        }

        public override bool Passed() {
            return IsInited && PassedWith(PurchasesCount > 0);
        }
    }
}
