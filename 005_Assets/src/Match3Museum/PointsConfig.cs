/*
 * Stores named point data and serves lookups by name from a dictionary that Initialize builds from
 * the serialized list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
	[CreateAssetMenu(fileName = "Points Config", menuName = "Factory/Config/PointConfig", order = 1)]
	public class PointsConfig: ScriptableObject, IPointsConfig
	{
		[SerializeField] private List<PointData> points = new List<PointData>();

		private Dictionary<string, PointData> pointsDic = new Dictionary<string, PointData>();

		/// <summary>
		/// Must run before GetData, which otherwise sees an empty dictionary and throws. Clearing
		/// first lets it run again safely, but duplicate point names make Add throw.
		/// </summary>
		public void Initialize()
		{
			pointsDic.Clear();
			for (int i = 0; i < points.Count; i++)
			{
				PointData data = points[i];
				pointsDic.Add(data.pointName, data);
			}
		}

		public PointData GetData(string pointName)
		{
			if (pointsDic.ContainsKey(pointName))
			{
				return pointsDic[pointName];
			}
			else
			{
				throw new UnityException("Point name not exists "+pointName);
			}
		}
	}
}
