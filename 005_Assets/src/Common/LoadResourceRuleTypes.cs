namespace Common
{
    public enum LoadResourceRuleTypes
    {
        /// <summary>
        /// ByEvent is also what BaseLoadResourceRule.Create falls back to.
        /// </summary>
        ByEvent,
        ByNarrativeLocation,
        ByGalleryFloor
    }
}
