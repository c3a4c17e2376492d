/*
 * Lists how a map load was requested; LocationMap passes UserChoice.
 */
namespace Match3Museum
{
    public enum LoadMapType
    {
        UserChoice
    }
}
