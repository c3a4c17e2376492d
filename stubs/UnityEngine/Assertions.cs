// Stand-in for UnityEngine.Assertions (Unity engine, not rebuilt): it only provides the namespace the game imports, since no assertion member is called.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
