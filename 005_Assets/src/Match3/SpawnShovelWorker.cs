/*
 * Plays a shovel effect on one slot as a worker step. Start subscribes to the effects manager's
 * finish event, plays the Shovel effect, raises pike_start and then returns at once. The worker is
 * complete only when the matching finish callback raises pike_hit, unsubscribes and calls
 * OnEndWork.
 */
using Common;
using System.Collections;

namespace Match3
{
    public sealed class SpawnShovelWorker : global::Common.Worker
    {
        private readonly ISlot _slot;
        private readonly IEffectsManager _effectsManager;
        private readonly INotificationsManager<M3GameNotifications> _notificationManager;

        public override bool WaitFinish => _waitingForFinish;

        public SpawnShovelWorker(ISlot slot, IEffectsManager effectsManager, INotificationsManager<M3GameNotifications> notificationManager)
        {
            _slot = slot;
            _effectsManager = effectsManager;
            _notificationManager = notificationManager;
        }

        public override IEnumerator Start()
        {
            // Subscribing before PlayEffect means a finish event raised during that call is still
            // handled.
            _effectsManager.PlayEffectFinish += OnPlayEffectFinish;
            _effectsManager.PlayEffect(_slot, TypeOfEffect.Shovel, UnityEngine.Vector3.zero, M3Utils.NullObject);
            _notificationManager.RaiseEvent(M3GameNotifications.pike_start);

            yield break;
        }

        private void OnPlayEffectFinish(object sender, EventArgsGeneric<ISlot, TypeOfEffect, object> e)
        {
            // The finish event is shared by all effects, so only a finish on this worker's slot
            // index ends the step; other finishes are ignored and the handler stays subscribed.
            if (e.Object1.Index == _slot.Index)
            {
                _notificationManager.RaiseEvent(M3GameNotifications.pike_hit);
                _effectsManager.PlayEffectFinish -= OnPlayEffectFinish;
                _waitingForFinish = false;
                OnEndWork(null);
            }
        }
    }
}
