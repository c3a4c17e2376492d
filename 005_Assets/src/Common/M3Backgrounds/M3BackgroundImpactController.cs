/*
 * Connects background impact units to the shared backgrounds holder. For each requested type the
 * constructor asks the factory for a unit, skips types the factory returns null for, subscribes to
 * the unit's added and removed events, and only then calls Init, so backgrounds raised during Init
 * are not missed. Each event is forwarded to the holder as an override being added or removed.
 */
using System.Collections.Generic;

namespace Common.M3Backgrounds
{
    public class M3BackgroundImpactController : IM3BackgroundImpactController
    {
        private readonly IM3BackgroundsHolder _backgroundsHolder;

        public M3BackgroundImpactController(IM3BackgroundImpactUnitsFactory factory, IM3BackgroundsHolder backgroundsHolder, List<M3BackgroundImpactUnitTypes> impactTypes)
        {
            _backgroundsHolder = backgroundsHolder;

            foreach (M3BackgroundImpactUnitTypes type in impactTypes)
            {
                IM3BackgroundImpactUnit unit = factory.CreateUnit(type);
                if (unit == null)
                    continue;

                unit.BackgroundAdded += HandleBackgroundAdded;
                unit.BackgroundRemoved += HandleBackgroundRemoved;

                unit.Init();
            }
        }

        private void HandleBackgroundRemoved(object sender, EventArgsGeneric<M3Background> e)
        {
            _backgroundsHolder.RemoveBackgroundOverride(e.SomeObject);
        }

        private void HandleBackgroundAdded(object sender, EventArgsGeneric<M3Background> e)
        {
            _backgroundsHolder.AddBackgroundOverride(e.SomeObject);
        }
    }
}
