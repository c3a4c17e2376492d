namespace WelriNex
{
    /// <summary>
    /// No member is named in code.
    /// </summary>
    public enum QuavinorConfigParam
    {
    }
}
