/*
 * Computes one floor's completion as a 0–100 score that blends finished objectives with
 * floor-picture collection. It raises ProgressChanged with the recomputed value whenever any
 * objective finishes or the pictures controller reports a change. Nothing is cached, so each read
 * of Progress queries the objectives manager, the objectives config and the pictures controller
 * afresh. Only rooms whose picture can be obtained for free count toward the picture parts of the
 * score.
 */
using System;
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery
{
	public class FloorProgress : IFloorProgress
    {
	    private readonly IPlayerGalleryPicturesController _galleryPicturesController;
	    private readonly IObjectivesManager _objectivesManager;
	    private readonly IGalleryObjectivesConfig _objectivesConfig;

	    public FloorProgress(int floor,
	        IPlayerGalleryPicturesController galleryPicturesController,
	        IObjectivesManager objectivesManager,
	        IGalleryObjectivesConfig objectivesConfig)
	    {
	        Floor = floor;
	        _galleryPicturesController = galleryPicturesController;
	        _objectivesManager = objectivesManager;
	        _objectivesConfig = objectivesConfig;

	        // Both handlers recompute Progress. The objective handler fires for any finished
	        // objective, not only for this floor's objectives.
	        _objectivesManager.AfterObjectiveFinished += HandleAfterObjectiveFinished;
            _galleryPicturesController.Changed += HandlePicturesStateChanged;
	    }

	    private void HandlePicturesStateChanged(object sender, EventArgs e)
	    {
	        OnProgressChanged(new EventArgsGeneric<int>(Progress));
	    }

	    private void HandleAfterObjectiveFinished(object sender, EventArgsGeneric<IObjective> e)
	    {
	        OnProgressChanged(new EventArgsGeneric<int>(Progress));
	    }

	    public event EventHandler<EventArgsGeneric<int>> ProgressChanged;

	    public int Floor { get; private set; }

        public int Progress
	    {
	        get
	        {
                // A set makes each membership check cheap while the floor's task ids are walked.
                var finishedObjectives = 
                    new System.Collections.Generic.HashSet<string>(_objectivesManager.GetFinishedObjectives());
	            int totalObjectives = 0;
	            int doneObjectives = 0;
	            
                var floorObjectives = _objectivesConfig.GetTasksIdsForFloor(Floor);
                // Every enumerated id counts toward the total, so an id listed twice is counted
                // twice.
                foreach (var id in floorObjectives)
                {
                    totalObjectives++;
                    if (finishedObjectives.Contains(id))
                    {
                        doneObjectives ++;
                    }
                }

	            // An empty part contributes 0 instead of dividing by zero.
	            float donePercent = totalObjectives != 0 ? ((float)doneObjectives / (float)totalObjectives) : 0;

	            int totalPicTiles = 0;
                int collectedPicTiles = 0;
                
                int totalPics = 0;
                int collectedPics = 0;

                for (int i = 0; i < _galleryPicturesController.GetRoomsCount(Floor); i++)
                {
                    if (_galleryPicturesController.CanBeObtainedForFree(Floor, i))
                    {
                        totalPics++;
                        collectedPics += _galleryPicturesController.IsPictureCollected(Floor, i) ? 1 : 0;
                        totalPicTiles += _galleryPicturesController.GetTotalPiecesCount(Floor, i);
                        collectedPicTiles += _galleryPicturesController.GetCollectedPiecesCount(Floor, i);
                    }
                }

	            float collectedPicturesPercent = totalPicTiles != 0 ? ((float) collectedPicTiles/totalPicTiles) : 0;
                float collectedWholePicturesPercent = totalPics != 0 ? ((float)collectedPics / totalPics) : 0;

	            // The weights are 45% objectives, 30% collected tiles and 25% whole pictures.
	            // Example: 3 of 6 objectives, 9 of 12 tiles and 1 of 3 pictures give 0.225 + 0.225
	            // + 0.083 = 0.533, which is returned as 53.
	            float floorProcentage = donePercent*0.45f +
	                                    collectedPicturesPercent*0.3f +
	                                    collectedWholePicturesPercent*0.25f;

	            return Mathf.RoundToInt(floorProcentage*100);

	    }
	    }

	    protected virtual void OnProgressChanged(EventArgsGeneric<int> e)
	    {
	        EventHandler<EventArgsGeneric<int>> handler = ProgressChanged;
	        if (handler != null) handler(this, e);
	    }
	}
}
