/*
 * An empty marker interface that event argument types can implement.
 */
namespace Assets.SyleLin.Interfaces
{
    public interface IUMDBaseEventArgs
    {
    }
}
