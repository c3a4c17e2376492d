namespace Common
{
    /// <summary>
    /// A resource item of the resources config that a loaded bundle holds.
    /// </summary>
    public interface IResourceItemDynamic
    {
    }
}
