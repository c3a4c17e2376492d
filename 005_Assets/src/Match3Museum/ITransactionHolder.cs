namespace Match3Museum
{
    /// <summary>
    /// Marks who holds a save transaction; no save happens while any holder has one open.
    /// </summary>
    public interface ITransactionHolder
    {
    }
}
