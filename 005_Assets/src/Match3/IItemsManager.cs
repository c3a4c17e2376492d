namespace Match3
{
    /// <summary>
    /// Creates and removes the items on the field (the field manager).
    /// </summary>
    public interface IItemsManager
    {
    }
}
