/*
 * Looks up visitor info for a map, either all of it or by visitor type.
 */
namespace Common
{
    public interface IVisitorsControllerConfig
    {
         AbstractVisitorsInfo[] GetVisitorsInfo(MapNames mapNames);
         AbstractVisitorsInfo GetVisitorByType(VisitorType type, MapNames mapNames);
    }
}
