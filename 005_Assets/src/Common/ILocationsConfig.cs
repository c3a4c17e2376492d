/*
 * Looks up a Location by its MapNames value.
 */
namespace Common
{
    public interface ILocationsConfig
    {
        Location GetLocationByName(MapNames name);
    }
}
