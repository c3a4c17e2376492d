/*
 * A check whose state depends on the seconds between the server clock and the shop's last purchase
 * time. Subscribe hooks server-time updates and purchase outcomes; each one, like Subscribe
 * itself, runs CheckCondition. CheckCondition stops any waiting coroutine and reports a change.
 * While the threshold is not yet reached, it starts a coroutine that polls each frame and reports
 * again once it is. Unsubscribe removes the hooks and stops the coroutine.
 */
using System;
using System.Collections;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Passes once enough seconds have gone by since the shop's last purchase, measured on server
    /// time; with no purchase the elapsed time is very large.
    /// </summary>
    public class TimeAfterPurchaseCheck : CheckBase
    {
        /// <summary>
        /// Null when no wait is running; StopWaiting relies on it.
        /// </summary>
        private Coroutine _currentCoroutine;

        private readonly ICoroutine _coroutine;
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly IShopManager _shopManager;

        public TimeAfterPurchaseCheck(ICoroutine coroutine, IServerTimeLoader serverTimeLoader, IShopManager shopManager, CheckData checkData) : base(checkData)
        {
            _coroutine = coroutine;
            _serverTimeLoader = serverTimeLoader;
            _shopManager = shopManager;
        }

        private void HandleServerTimeChanged(object sender, EventArgsGeneric<DateTime> e)
        {
            CheckCondition();
        }

        private void HandlePurchaseComplete(object sender, EventArgsGeneric<IShopItem, bool> e)
        {
            CheckCondition();
        }

        private void CheckCondition()
        {
            // Stopping first keeps at most one waiting coroutine.
            StopWaiting();
            OnChanged();

            // Example: with a threshold of 3600 and 600 seconds passed, the coroutine waits about
            // 3000 more seconds. Without server time, no wait starts.
            if (_serverTimeLoader.IsInitialized && TotalSecondsPassed < CheckData.CastToDouble(_data.value))
            {
                _currentCoroutine = _coroutine.StartCoroutine(WaitAndOnChanged());
            }
        }

        public override bool Passed()
        {
            return _serverTimeLoader.IsInitialized && PassedWith(TotalSecondsPassed);
        }

        public override void Subscribe()
        {
            _serverTimeLoader.ServerTimeUpdated += HandleServerTimeChanged;
            _shopManager.ShopItemProcessPurchaseComplete += HandlePurchaseComplete;
            CheckCondition();
        }

        public override void Unsubscribe()
        {
            _serverTimeLoader.ServerTimeUpdated -= HandleServerTimeChanged;
            _shopManager.ShopItemProcessPurchaseComplete -= HandlePurchaseComplete;
            StopWaiting();
        }

        private void StopWaiting()
        {
            if (_currentCoroutine != null)
            {
                _coroutine.StopCoroutine(_currentCoroutine);
                _currentCoroutine = null;
            }
        }

        private double TotalSecondsPassed
        {
            get { return (_serverTimeLoader.CurrentTime - _shopManager.LastPurchaseTime).TotalSeconds; }
        }

        private IEnumerator WaitAndOnChanged()
        {
            double time = CheckData.CastToDouble(_data.value);

            while (TotalSecondsPassed < time)
            {
                yield return null;
            }
            // Cleared before OnChanged, so a later StopWaiting does not stop a coroutine that has
            // already ended.
            _currentCoroutine = null;
            OnChanged();
        }
    }
}
