/*
 * Maps each background impact unit type to a concrete unit obtained from the pool manager. Any
 * type without a case yields null, which M3BackgroundImpactController treats as a type to skip.
 */
namespace Common.M3Backgrounds
{
    public class M3BackgroundImpactUnitsFactory : IM3BackgroundImpactUnitsFactory
    {
        private readonly IPoolManager _poolManager;

        public M3BackgroundImpactUnitsFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        public IM3BackgroundImpactUnit CreateUnit(M3BackgroundImpactUnitTypes type)
        {
            switch (type)
            {
                case M3BackgroundImpactUnitTypes.Default:
                    return _poolManager.Create<DefaultM3BackgroundImpactUnit>();

                case M3BackgroundImpactUnitTypes.Celebrations:
                    return _poolManager.Create<CelebrationsМ3BackgroundImpactUnit>();

                case M3BackgroundImpactUnitTypes.Gallery:
                    return _poolManager.Create<GalleryM3BackgroundImpactUnit>();

                case M3BackgroundImpactUnitTypes.Story:
                    return _poolManager.Create<StoryM3BackgroundImpactUnit>();

                // Returning null instead of throwing lets a caller's type list contain values this
                // factory does not handle.
                default:
                    return null;
            }
        }
    }
}
