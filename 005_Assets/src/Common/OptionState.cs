namespace Common
{
    /// <summary>
    /// Flags: a saved option state is the sum of the flags that hold for it.
    /// </summary>
    [System.Flags]
    public enum OptionState
    {
        IsAvailable = 1,
        IsBought = 2
    }
}
