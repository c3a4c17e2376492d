// Stand-in for UnityEngine.Assertions (Unity engine, not rebuilt): a failed assertion is logged, as Unity does by default.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition)
            {
                Debug.LogAssertion("Assertion failure. Value was False" + (message != null ? "\n" + message : ""));
            }
        }
    }
}
