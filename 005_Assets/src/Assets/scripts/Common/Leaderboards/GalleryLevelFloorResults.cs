/*
 * Keeps one gallery floor's level results as a list indexed by level number, plus a count of extra
 * passes. Both feed the floor total. The floor number, results and passes are written to and read
 * from a data repository under fixed keys.
 */
using System.Collections.Generic;
using System.Linq;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Leaderboards
{
    public class GalleryLevelFloorResults: ISerializableToRepository
    {
        private int _floor;
        private int _extraPasses;
        /// <summary>
        /// The index is the level number, and slots for levels that were never set hold 0.
        /// </summary>
        private List<int> _results = new List<int>();

        public GalleryLevelFloorResults()
        {
        }

        public GalleryLevelFloorResults(int floor)
        {
            _floor = floor;
        }

        public int Floor
        {
            get {return _floor;}
        }

        public void AddExtraPass()
        {
            _extraPasses++;
        }

        public void SetResult(int level, int result)
        {
            // Only the first result for a level is kept; later calls for a level already stored
            // are ignored, except on a slot still padded with 0.
            if (_results.Count > level && _results[level] != 0)
                return;

            // Pads the list up to the level index. For example, with Count 2 and level 4, three
            // zeros are added and slot 4 then takes the result.
            for (var i = _results.Count; i <= level; i++)
            {
                _results.Add(0);
            }

            _results[level] = result;

        }

        public int GetResult(int level)
        {
            if (_results.Count > level)
                return _results[level];
            return 0;
        }

        public int GetExtraPasses()
        {
            return _extraPasses;
        }

        public int GetTotalResult()
        {
            // Each extra pass adds 1 on top of the summed level results.
            return _results.Sum() + _extraPasses;
        }

        public void Serialize(IDataRepository repo)
        {
            repo.Put("results", _results);
            repo.Put("extra_passes", _extraPasses);
            repo.Put("floor",_floor);
        }

        public bool DeSerialize(IDataRepository repo)
        {
            // The defaults given here are used for keys that the repository does not return.
            _results = repo.Get("results", new List<int>());
            _extraPasses = repo.Get("extra_passes",0);
            _floor = repo.Get("floor",0);
            return true;
        }

        public void Reset()
        {
            // Only the results are cleared; the extra passes and the floor number stay.
            _results.Clear();
        }
    }
}
