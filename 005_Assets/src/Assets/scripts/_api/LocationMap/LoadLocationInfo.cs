/*
 * Immutable pair of a target map and a load type, both fixed in the constructor and exposed
 * read-only.
 */
using Match3Museum;

namespace Assets.scripts._api.LocationMap {
	public class LoadLocationInfo {
		// ReSharper disable once MemberCanBeInternal
		public LoadLocationInfo(MapNames map, LoadMapType loadType) {
			Location = map;
			LoadType = loadType;
		}

		public MapNames Location { get; private set; }
		public LoadMapType LoadType { get; private set; }
	}
}
