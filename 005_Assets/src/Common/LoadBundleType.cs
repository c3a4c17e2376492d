/*
 * Ways a bundle is loaded: kept in memory, auto, manual, or on start.
 */
namespace Common
{
    public enum LoadBundleType
    {
        PermanentInMemory,
        AutoLoadUnload,
        ManualLoad,
        LoadResourcesOnStart
    }
}
