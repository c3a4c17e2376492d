/*
 * Marks gallery floors as completed once their progress reaches 100. The floor indices 0 to
 * FloorsCount - 1 are scanned once from Initialize and again on every floor progress change. Each
 * scan hands the storage any floor that is not yet completed and has progress of 100 or more.
 */
using Common;
using Match3Museum;
using UnityEngine;
using Assets.scripts.Common.Gallery;

namespace Assets.scripts.Common.Gallery.Floors
{
	public class CompletedFloorsController : ICompletedFloorsController
	{
	    private readonly ICompletedFloorsStorage _storage;
	    private readonly IFloorsProgress _floorsProgress;
	    private readonly IGalleryConfig _galleryConfig;

	    public CompletedFloorsController(ICompletedFloorsStorage storage, IFloorsProgress floorsProgress, IGalleryConfig galleryConfig)
	    {
	        _storage = storage;
	        _floorsProgress = floorsProgress;
	        _galleryConfig = galleryConfig;
	        _floorsProgress.FloorProgressChanged += HandleProgressChanged;
	    }

	    private void HandleProgressChanged(object sender, EventArgsGeneric<int, int> e)
	    {
	        CheckUnlockedFloors();
	    }

        #region Implementation of ICompletedFloorsController

	    public void Initialize()
        {
            CheckUnlockedFloors();
        }
        #endregion

        private void CheckUnlockedFloors()
	    {
	        for (int floor = 0; floor < _galleryConfig.FloorsCount; floor++)
	        {
                if (_storage.IsCompleted(floor))
                {
                    continue;
                }
                // A floor at 90 is skipped and stays open for the next scan, while one at 100 or
                // above is stored; the storage ignores repeats, and each new completion leads to a
                // save.
                if (_floorsProgress.GetProgress(floor) >= 100)
	            {
	                _storage.CompleteFloor(floor);
	            }
	        }
	    }
	}
}
