/*
 * Unlocks gallery floors based on the player's progress on the floor below each one. All
 * configured floors are rescanned from Initialize, after each finished objective and after each
 * meta-game win, and floors that are already unlocked are skipped. A floor is unlocked when the
 * index below it has no levels data, or when the player level recorded for that lower floor is
 * past its level count.
 */
using Match3;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Floors
{
	public class UnlockedFloorsController : IUnlockedFloorsController
	{
	    private readonly IUnlockedFloorsStorage _storage;
	    private readonly IObjectivesManager _objectivesManager;
	    private readonly IGalleryObjectivesConfig _objectivesConfig;
	    private readonly IGalleryLevelsConfig _galleryLevelsConfig;
	    private readonly ILevelInfoHolder _levelInfoHolder;
	    private readonly IMatch3LevelManager _match3LevelManager;
	    private readonly IGalleryConfig _galleryConfig;
	    private readonly IGalleryLevelsController _levelsController;

	    public UnlockedFloorsController(
            IUnlockedFloorsStorage storage,
            IObjectivesManager objectivesManager,
            IGalleryObjectivesConfig objectivesConfig,
            IGalleryLevelsConfig galleryLevelsConfig,
            ILevelInfoHolder levelInfoHolder,
            IMatch3LevelManager match3LevelManager,
            IGalleryConfig galleryConfig,
            IGalleryLevelsController levelsController)
	    {
	        _storage = storage;
	        _objectivesManager = objectivesManager;
	        _objectivesConfig = objectivesConfig;
	        _galleryLevelsConfig = galleryLevelsConfig;
	        _levelInfoHolder = levelInfoHolder;
	        _match3LevelManager = match3LevelManager;
	        _galleryConfig = galleryConfig;
	        _levelsController = levelsController;
	        _objectivesManager.FinishedObjective += HandleFinishedObjective;
	        // Both subscriptions trigger a full rescan, and neither handler uses its event
	        // arguments.
	        _match3LevelManager.AfterMetaGameWon += Match3LevelManagerOnAfterMetaGameWon;
	    }

	    private void Match3LevelManagerOnAfterMetaGameWon(object sender, global::Common.EventArgsGeneric<Match3.GameResultType> e)
	    {
	        CheckUnlockedFloors();
	    }

	    private void HandleFinishedObjective(object sender, global::Common.EventArgsGeneric<IObjective> e)
	    {
	        CheckUnlockedFloors();
	    }

        #region Implementation of IUnlockedFloorsController

	    public void Initialize()
        {
            CheckUnlockedFloors();
        }

        #endregion

	    private void CheckUnlockedFloors()
	    {
	        var floors = _galleryConfig.GetFloors();
	        foreach (var floor in floors)
	        {
	            if (_storage.GetIsUnlocked(floor))
	            {
	                continue;
	            }
	            // Each floor is judged by the index before it, floor - 1, so floor 0 looks up
	            // index -1. A null result for that lookup unlocks the floor straight away.
	            var floorLevelsData = _galleryLevelsConfig.GetFloorLevelsData(floor - 1);
	            if (floorLevelsData == null)
	            {
	                _storage.UnlockFloor(floor);
	                continue;
	            }
	            var floorData = _levelsController.GetDataByFloor(floor - 1);
	            // Example: if floor 2 has LevelsCount 10, floor 3 unlocks at PlayerLevel 11 but
	            // not at 10. Null floor data leaves the floor locked until a later scan.
	            if (floorData != null && floorData.PlayerLevel > floorLevelsData.LevelsCount)
	            {
	                _storage.UnlockFloor(floor);
	            }
	        }
	    }
	}
}
