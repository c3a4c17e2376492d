// Stand-in for UnityEngine.Assertions (Unity engine, not rebuilt): a failed assertion is logged, as Unity does by default.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
