/*
 * Keeps a running spend total and purchase count for the checks built on it. Subscribe seeds both
 * from the shop manager when user purchases are already received, and otherwise waits for
 * UserPurchasesRecieved. After that, each purchase that completes with a true flag adds its
 * InitialPrice and one to the count. Every update calls OnChanged.
 */
namespace Match3Museum {
    public abstract class PurchaseCheck : CheckBase {
        private readonly IShopManager _shopManager;
        private float _spentSum;
        private int _purchasesCount;
        private bool _inited;

        public PurchaseCheck(IShopManager shopManager, CheckData checkData) : base(checkData) {
            _shopManager = shopManager;
        }

        private void OnShopItemProcessPurchaseComplete(object sender, Common.EventArgsGeneric<IShopItem, bool> e) {
            // A purchase is counted only when the second event value is true; otherwise nothing
            // changes and no change is reported.
            if (e.SomeSecondObject) {
                _spentSum += e.SomeFirstObject.InitialPrice;
                _purchasesCount++;
                OnChanged();
            }
        }
        
        private void OnUserPurchasesRecieved(object sender, Common.EventArgsGeneric<bool, float, int> e) {
            Init(e.Object2, e.Object3);
        }

        /// <summary>
        /// The received totals replace the current values rather than adding to them, so purchases
        /// counted before this call are overwritten.
        /// </summary>
        private void Init(float sum, int count) {
            _inited = true;
            _spentSum = sum;
            _purchasesCount = count;
            OnChanged();
        }
        
        protected float SpentSum => _spentSum;

        protected int PurchasesCount => _purchasesCount;

        protected bool IsInited => _inited;

        public override void Subscribe() {
            _shopManager.ShopItemProcessPurchaseComplete += OnShopItemProcessPurchaseComplete;
            _shopManager.UserPurchasesRecieved += OnUserPurchasesRecieved;
            if (_shopManager.AreUserPurchasesReceived)
            {
                Init(_shopManager.Revenue, _shopManager.Count);
            }
        }
        
        public override void Unsubscribe() {
            _shopManager.ShopItemProcessPurchaseComplete -= OnShopItemProcessPurchaseComplete;
            _shopManager.UserPurchasesRecieved -= OnUserPurchasesRecieved;
        }
    }
}
