/*
 * Keeps a result per level for every gallery floor, plus one running common total, and stores both
 * through the save manager's save and load events. The constructor builds one
 * GalleryLevelFloorResults per configured floor, in floor order, so that the list index equals the
 * floor number. Loading copies each stored floor into the object that already sits at that index,
 * and resets any floor with no stored entry. Every mutator raises Changed and then asks for a
 * save. Readers return 0 for a floor number that is not in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Leaderboards
{
    /// <summary>
    /// Наборы ачивок по уровням галереи с сохранением
    /// </summary>
    public class GalleryLevelResults : IGalleryLevelResults
    {
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly IGalleryConfig _galleryConfig;

        /// <summary>
        /// HandleLoad indexes this list directly by floor number, so the list must keep exactly
        /// FloorsCount entries in floor order 0, 1, 2 and so on.
        /// </summary>
        private List<GalleryLevelFloorResults> _galleryLevelFloorResults = new List<GalleryLevelFloorResults>();

        /// <summary>
        /// Grows only through AddCommonResult and is saved under its own key, separate from the
        /// per-floor list.
        /// </summary>
        private int _commonResult;

        public event EventHandler Changed;

        public GalleryLevelResults(ISaveManager saveManager, IGameInitializator gameInitializator, IGalleryConfig galleryConfig)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _galleryConfig = galleryConfig;

            for (int i = 0; i < _galleryConfig.FloorsCount; i++)
            {
                _galleryLevelFloorResults.Add(new GalleryLevelFloorResults(i));
            }

            _saveManager.BeforeSavingToRepository += HandleSave;
            _gameInitializator.UpdateGameStateFromRepository += HandleLoad;
        }

        private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The stored list may hold fewer floors than configured, or hold them in another
            // order, so each floor is looked up by its Floor value rather than by position.
            List<GalleryLevelFloorResults> data = e.SomeObject.GetArray<GalleryLevelFloorResults>("gallery_levels_results");

            for (int i = 0; i < _galleryConfig.FloorsCount; i++)
            {
                if (data.Any(d => d.Floor == i))
                {
                    // Serializing the loaded entry into a fresh repository and deserializing it
                    // into the existing object copies the state across, so the list keeps its own
                    // instances, length and order.
                    IDataRepository d_rep = new DataRepository();
                    data.First(d => d.Floor == i).Serialize(d_rep);
                    _galleryLevelFloorResults[i].DeSerialize(d_rep);   
                }
                else
                {
                    // Without this reset, a floor missing from the save would keep whatever
                    // results it held before the load.
                    _galleryLevelFloorResults[i].Reset();
                }
            }

            // Defaults to 0 when the key is absent, for example on a first run.
            _commonResult = e.SomeObject.Get("gallery_common_level_result", 0);
        }

        private void HandleSave(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("gallery_levels_results", _galleryLevelFloorResults);
            e.SomeObject.Put("gallery_common_level_result", _commonResult);
        }

        public void SetResult(int floor, int levelNumber, int result)
        {
            // A floor outside 0..FloorsCount-1 is ignored silently, with no event and no save.
            if (_galleryLevelFloorResults.Any(g => g.Floor == floor))
            {
                _galleryLevelFloorResults.FirstOrDefault(g => g.Floor == floor).SetResult(levelNumber, result);
                // Changed fires before the save, so listeners see the new value before it is
                // persisted.
                OnChanged();
                _saveManager.Save();
            }
        }

        public int GetCommonResult()
        {
            return _commonResult;
        }

        public void AddCommonResult(int result)
        {
            // The total is not clamped, so a negative argument lowers it.
            _commonResult += result;
            OnChanged();
            _saveManager.Save();
        }

        public void AddExtraPass(int floor)
        {
            if (_galleryLevelFloorResults.Any(g => g.Floor == floor))
            {
                _galleryLevelFloorResults.FirstOrDefault(g => g.Floor == floor).AddExtraPass();
                OnChanged();
                _saveManager.Save();
            }
        }

        public int GetExtraPasses(int floor)
        {
            if (_galleryLevelFloorResults.Any(g => g.Floor == floor))
            {
                return _galleryLevelFloorResults.FirstOrDefault(g => g.Floor == floor).GetExtraPasses();
            }
            return 0;
        }

        public int GetResult(int floor, int levelNumber)
        {
            if (_galleryLevelFloorResults.Any(g => g.Floor == floor))
            {
                return _galleryLevelFloorResults.FirstOrDefault(g => g.Floor == floor).GetResult(levelNumber);
            }
            return 0;
        }

        public int GetTotalResult(int floor)
        {
            if (_galleryLevelFloorResults.Any(g => g.Floor == floor))
            {
                return _galleryLevelFloorResults.FirstOrDefault(g => g.Floor == floor).GetTotalResult();
            }
            return 0;
        }

        protected virtual void OnChanged()
        {
            // Copying the delegate into a local means the null check and the call use the same
            // value, even if a subscriber detaches in between.
            var handler = Changed;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
