/*
 * Everything is wired in the constructor: it subscribes to bomb explosions, slot initialisation
 * and the field's moved state, and instantiates the meter's view from Resources. Every change of
 * progress goes through SetProgress, which stores the value, queues a worker to update the view
 * and raises LightningProgressChanged. Use runs when LastMovedState turns false, so a lightning is
 * placed only after the board settles.
 */
using System;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// The lightning meter: each exploded bomb fills it by its BombChargeLightningConfig percent;
    /// once the board is still, a full meter gives a lightning (an item turned into one) and
    /// empties. A new board empties it too.
    /// </summary>
    public class LightningEnergyHandler : ILightningEnergyHandler
    {
        private readonly IBombChargeLightningConfig _chargeConfig;
        private readonly ISlotsManager _slotsManager;
        private readonly IWorkersManager _workersManager;
        private readonly IBoostLightningProgress _progressView;

        public event EventHandler<EventArgsGeneric<float>> LightningProgressChanged;

        public LightningEnergyHandler(IBombHandler bombHandler, IBombChargeLightningConfig chargeConfig, ISlotsManager slotsManager, IWorkersManager workersManager,
            IFieldManager fieldManager)
        {
            _chargeConfig = chargeConfig;
            _slotsManager = slotsManager;
            _workersManager = workersManager;
            // The charge config is initialised here, before any explosion can ask it for a
            // percent.
            _chargeConfig.Initialize();
            _progressView = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Match3/BoostLightningProgress")).GetComponent<BoostLightningProgress>();
            bombHandler.EndBombExplode += HandleEndBombExplode;
            slotsManager.Initialized += (sender, e) => Reset();
            fieldManager.LastMovedStateChanged += (sender, e) =>
            {
                if (!e.SomeObject)
                {
                    Use();
                }
            };
        }

        public float CurrentBoostLightningProgress { get; private set; }

        public bool IgnoreBomb { get; set; }

        public void Reset()
        {
            SetProgress(0f);
        }

        public void Use()
        {
            var slots = _slotsManager.GetAllSlots(s => s.IsMatchingItem);
            // Without any matching item nothing happens, so a full meter stays full until one
            // appears.
            if (CanUse() && slots.Count > 0)
            {
                // Integer Random.Range excludes its upper bound, so any index from 0 to Count
                // minus 1 can be picked.
                _slotsManager.ReplaceItem(slots[UnityEngine.Random.Range(0, slots.Count)].Index, ItemType.lightning);
                Reset();
            }
        }

        public bool CanUse()
        {
            return CurrentBoostLightningProgress >= 1f;
        }

        private void HandleEndBombExplode(object sender, EventArgsGeneric<ItemType> e)
        {
            if (!IgnoreBomb)
            {
                // Clamped at 1: for example, 0.8 plus a 0.3 bomb gives 1, not 1.1.
                SetProgress(Mathf.Min(1f, CurrentBoostLightningProgress + _chargeConfig.GetPercentByItemType(e.SomeObject)));
            }
        }

        private void SetProgress(float progress)
        {
            CurrentBoostLightningProgress = progress;
            // The view update is queued as a worker with the board's other work rather than
            // applied at once.
            _workersManager.AddWorker(new SetLightningEnergyProgressWorker(_progressView, progress));
            LightningProgressChanged?.Invoke(this, new EventArgsGeneric<float>(progress));
        }
    }
}
