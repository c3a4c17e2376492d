namespace Match3
{
    /// <summary>
    /// An effect being played; ActiveEffect is its visual, null when it shows none.
    /// </summary>
    public interface IEffect
    {
        IActiveEffect ActiveEffect { get; }
    }
}
