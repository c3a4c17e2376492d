/*
 * Watches for gallery picture pieces being added and, once the picture for that room is complete,
 * queues a run of the flowchart block named in that room's config. The subscription is made in the
 * constructor, so Initialize does nothing. The queued scenario carries three conditions: the HUD
 * window is on top, no level is loading and the narrative state is Gallery.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States.Narrative;
using Common;

namespace Assets.scripts.Common.Flow
{
  public class CompletedPicturesListener : ICompletedPicturesListener
  {
    private readonly IPlayerGalleryPicturesController _playerGalleryPicturesController;
    private readonly Gallery.IGalleryConfig _galleryConfig;
    private readonly IScenariosQueue _scenariosQueue;
    private readonly IPoolManager _poolManager;

    public CompletedPicturesListener(IPlayerGalleryPicturesController playerGalleryPicturesController,
      Gallery.IGalleryConfig galleryConfig, IScenariosQueue scenariosQueue, IPoolManager poolManager)
    {
      _playerGalleryPicturesController = playerGalleryPicturesController;
      _galleryConfig = galleryConfig;
      _scenariosQueue = scenariosQueue;
      _poolManager = poolManager;
      // Subscribing at construction means pieces added before Initialize is called are already
      // handled.
      _playerGalleryPicturesController.PieceAdded += HandlePieceAdded;
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// The event's first value and the piece's Room are used to check completion and to look up the
    /// room data. Nothing is queued while the picture still lacks pieces.
    /// </summary>
    private void HandlePieceAdded(object sender, EventArgsGeneric<int, CollectedGalleryPicturePiece> e)
    {
      //check is picture completed
      if (!_playerGalleryPicturesController.IsPictureCollected(e.SomeFirstObject, e.SomeSecondObject.Room))
        return;
      string executeFlowchartBlockName = _galleryConfig.GetRoomData(e.SomeFirstObject, e.SomeSecondObject.Room).ExecuteBlockName;
      // A completed room with no block name configured queues nothing.
      if (string.IsNullOrEmpty(executeFlowchartBlockName))
        return;
      IScenario executeFlowchartBlockScenario =
        _poolManager.Create<ExecuteFlowchartBlockScenario>(executeFlowchartBlockName);
      MultiplePopupCondition condition = new MultiplePopupCondition(new List<IScenarioCondition>
      {
        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
        _poolManager.Create<NoLoadingLevelCondition>(),
        _poolManager.Create<Assets.scripts.Common.Scenarios.Global.Conditions.NarrativeStateCondition>(NarrativeStateTypes.Gallery)
      });
      // The block run and its conditions are wrapped together in one ExtendedScenario before it
      // goes to the queue.
      _scenariosQueue.AddScenario(new ExtendedScenario(executeFlowchartBlockScenario, condition));
    }
  }
}
