/*
 * Declares no members, so implementing it adds only the type tag.
 */
namespace Match3Museum
{
    public interface IFxCamera
    {
    }
}
