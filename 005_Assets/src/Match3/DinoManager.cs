/*
 * Tracks whether the dino item has left the slot it held when the meta game started. That start
 * slot is recorded on MetaGameStarted and the flag is cleared; after each finished item move, the
 * field is searched again. Once set, the flag stays set until the next MetaGameStarted.
 * DinoMovedStateChanged fires only when the flag actually changes.
 */
using System;
using System.Linq;
using Common;

namespace Match3
{
    public class DinoManager : IDinoManager
    {
        private readonly ISlotsManager _slotsManager;
        /// <summary>
        /// Null when the field held no dino at the start; then no move is ever reported.
        /// </summary>
        private ISlot _startSlot;

        public event EventHandler<EventArgsGeneric<bool>> DinoMovedStateChanged;

        public DinoManager(IMatch3LevelManager levelManager, IFieldManager fieldManager, ISlotsManager slotsManager)
        {
            _slotsManager = slotsManager;
            levelManager.MetaGameStarted += HandleMetaGameStarted;
            fieldManager.ItemsMoveFinished += HandleItemsMoveFinished;
        }

        public bool IsDinoMoved { get; private set; }

        private ISlot FindDino()
        {
            // Scans every slot for the first one whose layer-2 item is dino; null if there is
            // none.
            return _slotsManager.GetAllSlots(null).FirstOrDefault(s => s.Layer2Item == ItemType.dino);
        }

        private void HandleMetaGameStarted(object sender, EventArgs e)
        {
            _startSlot = FindDino();
            SetMoved(false);
        }

        private void HandleItemsMoveFinished(object sender, EventArgs e)
        {
            // The dino counts as moved when it is in another slot, or when it is no longer found
            // at all (null differs from the start slot).
            if (_startSlot != null && FindDino() != _startSlot)
            {
                SetMoved(true);
            }
        }

        private void SetMoved(bool moved)
        {
            // Setting the same value again is ignored, so listeners see only real changes.
            if (IsDinoMoved == moved)
            {
                return;
            }
            IsDinoMoved = moved;
            DinoMovedStateChanged?.Invoke(this, new EventArgsGeneric<bool>(moved));
        }
    }
}
