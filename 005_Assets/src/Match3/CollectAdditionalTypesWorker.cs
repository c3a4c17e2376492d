/*
 * Animates an item flying in UI space from a source slot to a target slot, then refreshes the
 * target's visual layers. Start sets up the pooled effect, launches the move and ends the work at
 * once, so the worker does not wait for the flight. On arrival, the callback plays the locker's
 * damage effect if its hp has reached zero, unsubscribes itself and returns the effect to the pool
 * one second later.
 */
using Common;
using Match3Museum;
using System.Collections;

namespace Match3
{
    public class CollectAdditionalTypesWorker : Worker
    {
        private readonly ISlot _targetSlot;
        private readonly ISlot _sourceSlot;
        private readonly ItemDescription _sourceItem;
        private readonly IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> _effectsPoolManager;
        private readonly IPositionConverter _positionConverter;
        private readonly ICoroutine _coroutine;
        private readonly IEffectsManager _effectsManager;

        public CollectAdditionalTypesWorker(ISlot sourceSlot, IPoolGameObjectsManager<TypeOfEffect, EffectsPoolData, IEffectComponentHolder> effectsPoolManager, IPositionConverter positionConverter, ItemDescription sourceItem, ISlot targetSlot, ICoroutine coroutine, IEffectsManager effectsManager)
        {
            _sourceSlot = sourceSlot;
            _effectsPoolManager = effectsPoolManager;
            _positionConverter = positionConverter;
            _sourceItem = sourceItem;
            _targetSlot = targetSlot;
            _coroutine = coroutine;
            _effectsManager = effectsManager;
        }

        public override IEnumerator Start()
        {
            string effectMoveUI = ItemNamesHelper.GetMovedSlotUiEffectName(_sourceItem);
            var movedUI = _effectsPoolManager.GetItem(effectMoveUI);
            var movedUIPosition = _positionConverter.ConvertPositionFromGameToUIWorld(_sourceSlot.Position);
            movedUI.GameObject.transform.position = movedUIPosition;
            movedUI.Initialize();
            var targetPosition = _positionConverter.ConvertPositionFromGameToUIWorld(_targetSlot.Position);
            // Declared as null first so the lambda can refer to itself and remove itself from
            // MoveDone.
            System.EventHandler method = null;

            method = (a, b) =>
            {
                // If the worker was stopped before arrival, the slot is left untouched, but the
                // effect is still unhooked and returned to the pool.
                if (!IsStopped)
                {
                    if (_targetSlot.Layer1Locker != null && _targetSlot.Layer1Locker.HP <= 0)
                    {
                        _effectsManager.PlayEffect(_targetSlot, _targetSlot.Layer1Locker.Properties.DamageEffect, UnityEngine.Vector3.zero, M3Utils.NullObject);
                    }
                    _targetSlot.UpdateVisualLayers();
                }

                movedUI.MoveDone -= method;
                _coroutine.StartCoroutine(ReturnCoroutine(effectMoveUI, movedUI));
            };

            movedUI.MoveDone += method;
            movedUI.Move(movedUIPosition, targetPosition);
            OnEndWork(null);

            yield break;
        }

        private IEnumerator ReturnCoroutine(string effectMoveUi, IEffectComponentHolder movedUI)
        {
            // The pooled effect stays out for one second after arrival before it is handed back.
            yield return new UnityEngine.WaitForSeconds(1);

            _effectsPoolManager.ReturnItem(effectMoveUi, movedUI);
        }
    }
}
