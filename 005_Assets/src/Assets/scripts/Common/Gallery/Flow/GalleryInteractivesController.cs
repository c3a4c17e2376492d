/*
 * Tracks which gallery interactives on each floor are on or off, storing only the entries that
 * differ from the config default. The override list is loaded from and written to the repository
 * under one key, through the initializer and save-manager events hooked in the constructor.
 * IsEnabled looks for an override for the floor and interactive id and falls back to the config
 * default. Enable and Disable do nothing when the state already matches. Otherwise they update the
 * overrides, raise InteractiveStatusChanged with the floor, id and new state, and request a save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery.Configs;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Flow
{
  public class GalleryInteractivesController : IGalleryInteractivesController
  {
    public event EventHandler<EventArgsGeneric<int, string, bool>> InteractiveStatusChanged;
    private readonly ISaveManager _saveManager;
    private readonly IGalleryConfig _galleryConfig;
    /// <summary>
    /// Holds only non-default states, grouped by floor. A loaded save replaces the whole list.
    /// </summary>
    private List<FloorInteractivesData> _unDefaultStates = new List<FloorInteractivesData>();

    public GalleryInteractivesController(ISaveManager saveManager, IGameInitializator gameInitializator,
      IGalleryConfig galleryConfig)
    {
      _saveManager = saveManager;
      _galleryConfig = galleryConfig;
      saveManager.BeforeSavingToRepository += HandleBeforeSave;
      gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
    }

    public void Initialize()
    {
    }

    private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
    {
      // The loaded list replaces the current one rather than merging with it, so any states set
      // before loading are dropped.
      _unDefaultStates = e.SomeObject.GetArray<FloorInteractivesData>("gallery_interactives");
    }

    private void HandleBeforeSave(object sender, EventArgsGeneric<IDataRepository> e)
    {
      e.SomeObject.Put("gallery_interactives", _unDefaultStates);
    }

    public bool IsEnabled(int floor, string interactiveId)
    {
      // Lookup order is the floor entry, then the id within it, then the config default. A floor
      // entry with no matching id still falls back to the default.
      FloorInteractivesData floorInteractivesData = _unDefaultStates.FirstOrDefault(e => e.Floor == floor);
      if (floorInteractivesData != null)
      {
        FloorInteractiveState interactiveState =
          floorInteractivesData.InteractiveStates.Find(x => x.Name.Equals(interactiveId));
        if (interactiveState != null)
          return interactiveState.IsActive;
        else
          return GetDefaultInteractiveState(floor, interactiveId);
      }

      return GetDefaultInteractiveState(floor, interactiveId);
    }

    private bool GetDefaultInteractiveState(int floor, string interactiveId)
    {
      // The default comes from the config list for this floor, matched by exact name.
      List<FloorImprovementData> floorImprovementDatas = _galleryConfig.GetInteractivesByFloor(floor);
      FloorImprovementData floorImprovementData =
        floorImprovementDatas.Find(x => x.Name.Equals(interactiveId));
      return floorImprovementData.IsActiveDefault;
    }

    public void Enable(int floor, string interactiveId)
    {
      if (IsEnabled(floor, interactiveId))
        return;
      FloorInteractivesData floorInteractivesData =
        _unDefaultStates.FirstOrDefault(f => f.Floor == floor);
      if (floorInteractivesData != null)
      {
        FloorInteractiveState interactiveState =
          floorInteractivesData.InteractiveStates.Find(x => x.Name.Equals(interactiveId));
        if (interactiveState != null)
        {
          // Example: an interactive that is on by default and overridden to off has its override
          // removed, because the default already says on. An interactive that is off by default
          // keeps its entry, now set to true.
          if (GetDefaultInteractiveState(floor, interactiveId))
            floorInteractivesData.InteractiveStates.Remove(interactiveState);
          else
            interactiveState.IsActive = true;
        }
        else
          floorInteractivesData.InteractiveStates.Add(new FloorInteractiveState
            {Name = interactiveId, IsActive = true});
      }
      else
        _unDefaultStates.Add(new FloorInteractivesData(floor, new List<FloorInteractiveState>
        {
          new FloorInteractiveState
          {
            Name = interactiveId,
            IsActive = true
          }
        }));

      OnInteractiveStatusChanged(new EventArgsGeneric<int, string, bool>(floor, interactiveId, true));
      // Each change saves at once, so a task that toggles several interactives saves once per
      // change.
      _saveManager.Save(false, false);
    }

    public void Disable(int floor, string interactiveId)
    {
      if (!IsEnabled(floor, interactiveId))
        return;
      FloorInteractivesData floorInteractivesData =
        _unDefaultStates.FirstOrDefault(f => f.Floor == floor);
      if (floorInteractivesData != null)
      {
        FloorInteractiveState interactiveState =
          floorInteractivesData.InteractiveStates.Find(x => x.Name.Equals(interactiveId));
        if (interactiveState != null)
        {
          // Mirrors Enable: the override is dropped when the config default is already off, and
          // kept as false otherwise.
          if (!GetDefaultInteractiveState(floor, interactiveId))
            floorInteractivesData.InteractiveStates.Remove(interactiveState);
          else
            interactiveState.IsActive = false;
        }
        else
          floorInteractivesData.InteractiveStates.Add(new FloorInteractiveState
            {Name = interactiveId, IsActive = false});
      }
      else
        _unDefaultStates.Add(new FloorInteractivesData(floor, new List<FloorInteractiveState>
        {
          new FloorInteractiveState
          {
            Name = interactiveId,
            IsActive = false
          }
        }));

      OnInteractiveStatusChanged(new EventArgsGeneric<int, string, bool>(floor, interactiveId, false));
      _saveManager.Save(false, false);
    }

    protected virtual void OnInteractiveStatusChanged(EventArgsGeneric<int, string, bool> e)
    {
      // Copying the handler into a local before the call keeps the null check and the invoke on
      // the same delegate.
      EventHandler<EventArgsGeneric<int, string, bool>> handler = InteractiveStatusChanged;
      handler?.Invoke(this, e);
    }
  }
}
