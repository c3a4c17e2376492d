using System.Collections.Generic;


namespace Match3 
{
    //This class is used to store data about a bomb explosion.
    public class BombExplosionData 
    {
        public ISlot _slotWhereBomb;
        public IItem _bomb;
        /// <summary>
        /// Starts empty, so callers can add damaged slots without a null check.
        /// </summary>
        public List<SlotDamageData> _slotsWhoTakeDamage = new List<SlotDamageData>();
    }
}
