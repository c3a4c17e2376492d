/*
 * Builds level chains for the gallery floors and keeps each floor's level progress saved. The
 * constructor walks floor indices from 0 to FloorsCount-1 and creates player data for each. For
 * floors with level config it adds a main and a random chain adapter, and if any exist, one more
 * adapter spans all configured floors with its own shared player data. Enable and Disable add or
 * remove every adapter with the level info holder. Level changes trigger a save, and the save and
 * load handlers move per-floor data and the shared data to and from the repository under fixed
 * keys.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using LocalizationSystem;
using Match3Museum;

namespace Assets.scripts.Common.Gallery
{
  public class GalleryLevelsController : IGalleryLevelsController
  {
    private readonly ILevelInfoHolder _levelInfoHolder;
    private readonly ISaveManager _saveManager;
    private readonly ILocalizationManager _localizationManager;
    private readonly IFloorsProgress _floorsProgress;
    private readonly IGameInitializator _gameInitializator;
    private readonly IGalleryLevelsConfig _levelsConfig;
    private readonly IGalleryFloorHolder _floorHolder;
    /// <summary>
    /// The order is a main then a random adapter for each configured floor, with the
    /// complete-random adapter last.
    /// </summary>
    private readonly List<IGalleryLevelChainAdapter> _levelChainAdapters = new List<IGalleryLevelChainAdapter>();

    private List<IGalleryFloorLevelsPlayerData> _playerDatas = new List<IGalleryFloorLevelsPlayerData>();
    /// <summary>
    /// Used only by the complete-random adapter, and saved and loaded separately from the per-floor
    /// data.
    /// </summary>
    private IGalleryFloorLevelsPlayerData _randomPlayerData = new GalleryFloorLevelsPlayerData();

    public GalleryLevelsController(ILevelInfoHolder levelInfoHolder, IGalleryLevelsConfig levelsConfig,
      ISaveManager saveManager, IGameInitializator gameInitializator,
      IGalleryFloorHolder floorHolder, ILocalizationManager localizationManager, IFloorsProgress floorsProgress)
    {
      _levelInfoHolder = levelInfoHolder;
      _levelsConfig = levelsConfig;
      _saveManager = saveManager;
      _gameInitializator = gameInitializator;
      _floorHolder = floorHolder;
      _localizationManager = localizationManager;
      _floorsProgress = floorsProgress;
      _saveManager.BeforeSavingToRepository += Save;
      _gameInitializator.UpdateGameStateFromRepository += Load;

      List<GalleryFloorLevelsData> galleryFloorLevelsData = new List<GalleryFloorLevelsData>();
      List<IGalleryFloorLevelsPlayerData> galleryFloorLevelsPlayerData = new List<IGalleryFloorLevelsPlayerData>();

      for (int i = 0; i < _floorHolder.FloorsCount; i++)
      {
        GalleryFloorLevelsData floorLevelsData = _levelsConfig.GetFloorLevelsData(i);
        IGalleryFloorLevelsPlayerData playerData = new GalleryFloorLevelsPlayerData(i);
        // Player data for a floor without level config is subscribed here but never added to
        // _playerDatas, so it is neither saved nor loaded.
        playerData.PlayerLevelChanged += HandleLevelChanged;
        playerData.PlayerRandomLevelChanged += HandleLevelChanged;
        // Example: with FloorsCount 3 and config only for floors 0 and 2, _playerDatas holds
        // floors 0 and 2. Five adapters are built: two per configured floor plus the
        // complete-random one.
        if (floorLevelsData != null)
        {
          IGalleryLevelChainAdapter mainLevelChainAdapter = new MainGalleryLevelChainAdapter(floorLevelsData,
            playerData, _floorHolder, "gallery");
          IGalleryLevelChainAdapter randomLevelChainAdapter =
            new RandomGalleryLevelChainAdapter(floorLevelsData, playerData, _floorHolder, _localizationManager
              , "gallery_random");
          galleryFloorLevelsData.Add(floorLevelsData);
          galleryFloorLevelsPlayerData.Add(playerData);
          _playerDatas.Add(playerData);
          _levelChainAdapters.Add(mainLevelChainAdapter);
          _levelChainAdapters.Add(randomLevelChainAdapter);
        }
      }

      // With no configured floor, no complete-random adapter is built and Enable registers
      // nothing.
      if (_levelChainAdapters.Any())
      {
        IGalleryLevelChainAdapter randomCompleteLevelChainAdapter =
          new RandomCompleteGalleryLevelChainAdapter(galleryFloorLevelsData, galleryFloorLevelsPlayerData,
            _randomPlayerData, _floorHolder, _localizationManager, _floorsProgress,
            "gallery_complete_random");
        _levelChainAdapters.Add(randomCompleteLevelChainAdapter);
      }
    }

    private void HandleLevelChanged(object sender, EventArgsGeneric<int> e)
    {
      // Every main or random level change on any floor saves at once.
      _saveManager.Save(false, false);
    }

    private void Load(object sender, EventArgsGeneric<IDataRepository> e)
    {
      List<GalleryFloorLevelsPlayerData> loadedPlayerDatas =
        e.SomeObject.GetArray<GalleryFloorLevelsPlayerData>("gallery_levels_data");
      IDataRepository tempRepository = new DataRepository();

      // Matches each configured floor's player data to the saved entry by floor number; floors
      // absent from the save are reset to a fresh start.
      foreach (IGalleryFloorLevelsPlayerData playerData in _playerDatas)
      {
        if (loadedPlayerDatas.Any(d => d.Floor == playerData.Floor))
        {
          // The temporary repository is reset before each copy, so keys from the previous floor do
          // not carry over.
          tempRepository.Reset();
          // Saved values are copied into the existing player data objects rather than replacing
          // them, so the adapters and event subscriptions keep pointing at the same instances.
          loadedPlayerDatas.First(d => d.Floor == playerData.Floor).Serialize(tempRepository);
          playerData.DeSerialize(tempRepository);
        }
        else
          playerData.Reset();
      }

      tempRepository.Reset();
      // The shared complete-random data is loaded the same way, into its existing instance.
      e.SomeObject.Get<GalleryFloorLevelsPlayerData>("gallery_complete_random_data").Serialize(tempRepository);
      _randomPlayerData.DeSerialize(tempRepository);
    }

    private void Save(object sender, EventArgsGeneric<IDataRepository> e)
    {
      // Configured floors are written as one array, which Load reads back and matches by floor
      // number.
      e.SomeObject.Put("gallery_levels_data", _playerDatas);
      e.SomeObject.Put("gallery_complete_random_data", _randomPlayerData);
    }

    public void Enable()
    {
      foreach (IGalleryLevelChainAdapter adapter in _levelChainAdapters)
        _levelInfoHolder.AddLevelChain(adapter);
    }

    public void Disable()
    {
      foreach (IGalleryLevelChainAdapter adapter in _levelChainAdapters)
        _levelInfoHolder.RemoveLevelChain(adapter);
    }

    public void IncLevel()
    {
      // The current floor must have level config, since only such floors have an entry in
      // _playerDatas.
      _playerDatas.FirstOrDefault(d => d.Floor == _floorHolder.CurrentFloor).PlayerLevel++;
    }

    public void DecLevel()
    {
      // The same precondition as IncLevel applies to the current floor.
      _playerDatas.FirstOrDefault(d => d.Floor == _floorHolder.CurrentFloor).PlayerLevel--;
    }

    public IGalleryFloorLevelsPlayerData GetDataByFloor(int floor)
    {
      // Returns null for floors without level config.
      return _playerDatas.FirstOrDefault(d => d.Floor == floor);
    }
  }
}
