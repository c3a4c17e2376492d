/*
 * A condition check that depends on the IItemsCounter count for one Tag and is re-evaluated
 * whenever the counter raises Changed.
 */
using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
using UnityEngine;

namespace Match3Museum {
    public class LaunchesCountCondition : CheckBase
    {
        private readonly IItemsCounter _itemsCounter;
        private readonly Tag _tag;
        
        
        public LaunchesCountCondition
        (
            CheckData checkData,
            IItemsCounter itemsCounter,
            Tag tag
        ) : base(checkData)
        {
            _itemsCounter = itemsCounter;
            _tag = tag;
        }


        /// <summary>
        /// Reads the current count for the tag and hands it to PassedWith from CheckBase.
        /// </summary>
        public override bool Passed()
        {
            Debug.LogError($"Launches Counter: {_itemsCounter.Get(_tag)}");
            return PassedWith(_itemsCounter.Get(_tag));
        }


        /// <summary>
        /// Pair this with Unsubscribe, because each call adds one more handler to Changed.
        /// </summary>
        public override void Subscribe()
        {
            _itemsCounter.Changed += HandleVariableChanged;
        }


        private void HandleVariableChanged(object sender, EventArgs e)
        {
            OnChanged();
        }


        public override void Unsubscribe()
        {
            _itemsCounter.Changed -= HandleVariableChanged;
        }
    }
}
