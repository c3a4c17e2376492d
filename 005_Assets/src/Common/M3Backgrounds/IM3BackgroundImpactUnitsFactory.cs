/*
 * Creates the background impact unit for a kind: default, celebrations, gallery or story; Unknown
 * is the zero value.
 */
namespace Common.M3Backgrounds
{
    public enum M3BackgroundImpactUnitTypes
    {
        Unknown,
        Default,
        Celebrations,
        Gallery,
        Story
    }
    
    public interface IM3BackgroundImpactUnitsFactory
    {
        IM3BackgroundImpactUnit CreateUnit(M3BackgroundImpactUnitTypes type);
    }
}
