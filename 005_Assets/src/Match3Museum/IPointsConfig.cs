/*
 * Contract with an Initialize call and a lookup of point data by name.
 */
namespace Match3Museum
{
	public interface IPointsConfig
    {
        void Initialize();

        PointData GetData(string pointName);
    }
}
