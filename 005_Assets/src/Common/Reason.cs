namespace Common
{
    /// <summary>
    /// Fail is 1, so a reason left unset (0) is not a failure.
    /// </summary>
    public enum Reason
    {
        Fail = 1
    }
}
