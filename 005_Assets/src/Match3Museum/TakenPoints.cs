/*
 * Tracks which character points are occupied, keyed by point name, so points that share a name
 * share one state.
 */
using System.Collections.Generic;

namespace Match3Museum
{
    public class TakenPoints : ITakenPoints
    {
        private Dictionary<string, bool> _takenPoints = new Dictionary<string, bool>();

        public void TakePoint(CharacterPointData pointData)
        {
            _takenPoints[pointData.pointName] = true;
        }

        public void FreePoint(CharacterPointData pointData)
        {
            _takenPoints[pointData.pointName] = false;
        }

        public bool IsFreePoint(CharacterPointData pointData)
        {
            // A name never taken counts as free, as does one taken and later freed.
            return !_takenPoints.ContainsKey(pointData.pointName) || !_takenPoints[pointData.pointName];
        }
    }
}
