/*
 * Worker that starts an ItemDestroy effect on the slot of each removed-item record and reports
 * completion at once, without waiting for the effects. An event handler counts down destroy
 * finishes and detaches itself when the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class RemoveItemWorker : Worker
    {
        private List<RemovedItemData> _removedData;

        private int _count; 

        private readonly IEffectsManager _effectsManager;
        private readonly IItemsManager _itemsManager;

        public RemoveItemWorker(IEffectsManager effectsManager, IItemsManager itemsManager)
        {
            _effectsManager = effectsManager;
            _itemsManager = itemsManager;
        }

        public override bool BlocksField => true;
        public override bool WaitFinish => false;


        public override void Initialize(params object[] args)
        {
            // args[0] is the waiting flag and args[1] is the removed-data list; a value of the
            // wrong type makes the cast throw.
            _waitingForFinish = (bool)args[0];
            _removedData = (List<RemovedItemData>)args[1];
        
            Debug.Log(">>>> RemoveItemWorker");
        }

        public override IEnumerator Start()
        {
            _count = _removedData.Count;
           

            // The handler is subscribed before any effect starts, so a finish raised during
            // PlayEffect is still counted.
            _effectsManager.PlayEffectFinish += OnEffectFinish;

            for (var i = 0; i < _count; i++)
            {
               
                var data = _removedData[i];
                _effectsManager.PlayEffect(data.slot, TypeOfEffect.ItemDestroy, Vector3.zero, data);
            }

            OnEndWork(null);
            yield break;
        }

        private void OnEffectFinish(object sender, EventArgsGeneric<ISlot, TypeOfEffect, object> e)
        {
            if (e.Object2 != TypeOfEffect.ItemDestroy)
            {
                return;
            }

            // Every ItemDestroy finish the manager raises is counted, whatever its slot. Example:
            // three records set _count to 3, and the third such finish brings it to 0 and
            // unsubscribes.
            _count--;
            if (_count == 0)
            {
                _effectsManager.PlayEffectFinish -= OnEffectFinish;
            }
        }
    }
}
