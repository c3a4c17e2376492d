/*
 * Holds the slot where a bomb sits and the slots its explosion damages.
 */
using System.Collections.Generic;
using Common;


namespace Match3 
{
    public class ExplosionData 
    {
        public ISlot slotWhereBomb;
        public List<ISlot> slotsWhoTakeDamage = new List<ISlot>();
    }
}
