namespace Common
{
    /// <summary>
    /// Anything that holds a UI layer locked through the UI locker model.
    /// </summary>
    public interface IUILocker
    {
    }
}
