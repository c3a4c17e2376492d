/*
 * Worker that burns one trash item. It subscribes to effect finishes, plays a TrashBurn effect on
 * its slot, marks the item deleted and reports completion in the same step, without waiting for
 * the effect to end.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class RemoveTrashItemWorker : Worker
    {
        private RateData _rateData;

        private IEffectsManager _effectsManager;
        private readonly Item _item;
        private readonly ISlot _slot;
        private readonly IItemVisual _itemVisual;

        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;

        /// <summary>
        /// Of these arguments, only the item, the slot, the effects manager and the notifications
        /// manager are stored.
        /// </summary>
        public RemoveTrashItemWorker(Item item, ISlot slot, ICommonLevelConfig commonConfig, IPoolManager poolManager, ISlotsManager slotsManager, ILevelConfig levelConfig, IBombBoostsConfig bombBoostsConfig, IIndicesHelper indicesHelper, IItemsConfig itemsConfig, IEffectsManager effectsManager, INotificationsManager<M3GameNotifications> notificationsManager)
        {
            _item = item;
            _slot = slot;
            _effectsManager = effectsManager;

            _notificationsManager = notificationsManager;
        }

        public override bool WaitFinish => false;

        public override IEnumerator Start()
        {
            _effectsManager.PlayEffectFinish += OnPlayEffectFinish;

            _effectsManager.PlayEffect(_slot, TypeOfEffect.TrashBurn, Vector3.zero, M3Utils.NullObject);

            // The item is flagged as deleted right after the effect is requested, not when the
            // effect finishes.
            _item.MarkAsDeleted();

            _waitingForFinish = false;
            OnEndWork(null);
            yield break;
        }

        private void OnPlayEffectFinish(object sender, EventArgsGeneric<ISlot, TypeOfEffect, object> e)
        {
            // Finishes are matched by slot index only, so the first finish of any effect type on
            // this slot detaches the handler.
            if (e.Object1.Index != _slot.Index)
            {
                return;
            }

            _effectsManager.PlayEffectFinish -= OnPlayEffectFinish;
        }
    }
}
