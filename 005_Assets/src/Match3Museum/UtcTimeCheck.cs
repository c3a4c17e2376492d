/*
 * Passes against the current server UTC time in seconds and reports a change once that time
 * reaches _data.IntValue. Calculate runs on Subscribe and on every server time update. While the
 * target is still ahead, it keeps a single waiting coroutine that calls Calculate again when the
 * wait ends.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Match3Museum {
    public class UtcTimeCheck : CheckBase {
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly Common.ICoroutine _coroutine;
        private Coroutine _currentCoroutine;

        public UtcTimeCheck(IServerTimeLoader serverTimeLoader, CheckData checkData, Common.ICoroutine coroutine) : base(checkData) {
            _serverTimeLoader = serverTimeLoader;
            _coroutine = coroutine;
        }

        public override bool Passed() {
            return PassedWith(Utils.TotalUtcSeconds(_serverTimeLoader.CurrentTime));
        }

        public override void Subscribe() {
            _serverTimeLoader.ServerTimeUpdated += HandleServerTimeUpdated;

            Calculate();
        }

        private void Calculate() {
            if (!_serverTimeLoader.IsInitialized) return;
            
            // Stopping the earlier wait keeps only one coroutine pending when server time updates
            // arrive repeatedly.
            if (_currentCoroutine != null) _coroutine.StopCoroutine(_currentCoroutine);

            // For example, server time 1000 with IntValue 1030 gives -30, so it waits about 31
            // seconds. At or past the target, it reports the change at once.
            int difference = (int)Utils.TotalUtcSeconds(_serverTimeLoader.CurrentTime) - _data.IntValue;
            if (difference < 0) {
                _currentCoroutine = _coroutine.StartCoroutine(WaitForAppropriateTime(-difference));
            } else {
                OnChanged();
            }
        }

        private IEnumerator WaitForAppropriateTime(int seconds) {
            float time = Time.realtimeSinceStartup;
            
            while (Time.realtimeSinceStartup < time + seconds + 1) {
                yield return null;
            }
            
            Calculate();
        }

        private void HandleServerTimeUpdated(object sender, Common.EventArgsGeneric<DateTime> e) {
            Calculate();
        }

        public override void Unsubscribe() {
            _serverTimeLoader.ServerTimeUpdated -= HandleServerTimeUpdated;
        }
    }
}
