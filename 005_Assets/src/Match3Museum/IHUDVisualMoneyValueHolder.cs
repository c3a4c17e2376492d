namespace Match3Museum
{
    /// <summary>
    /// Holds the HUD's coins while a visual effect (coins flying to the HUD) shows the change.
    /// </summary>
    public interface IHUDVisualMoneyValueHolder
    {
        bool AnyLockers { get; }
    }
}
