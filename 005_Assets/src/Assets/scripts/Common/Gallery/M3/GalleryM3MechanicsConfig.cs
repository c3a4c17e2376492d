/*
 * Unity asset with chest settings for the match-3 gallery: chest descriptions, three spawn weight
 * tables for first pass, repeat pass and tutorial, the last tutorial level and an objective
 * completion range. All lists are returned by reference. GetLessValuableChest steps a chest type
 * down to the chest with the next lower puzzle piece count.
 */
namespace Assets.scripts.Common.Gallery.M3
{
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;
  using Match3Museum;

  /// <summary>
  /// Галлерея(стена) М3 конфиг
  /// </summary>
  public class GalleryM3MechanicsConfig : ScriptableObject, IGalleryM3MechanicsConfig
  {
    // Описание сундуков
    [SerializeField]
    private List<GalleryM3ChestDescription> _chestDescriptions;

    // Веса для спавна сундука при первом прохождении
    [SerializeField]
    private List<GalleryM3ChestWeight> _firstPassSpawnChances;

    // Веса для спавна сундука при повторном прохождении
    [SerializeField]
    private List<GalleryM3ChestWeight> _nextPassSpawnChances;

    // Веса для спавна сундуков во время тутуриала
    [SerializeField]
    private List<GalleryM3ChestWeight> _tutorialSpawnChances;

    // Последний ур. тутуриала
    [SerializeField]
    private int _lastTutorialLevel;

    // Диапазон выполнения уровня после открытия которого спавнится сундук
    [SerializeField]
    private Vector2 _objectivesCompletionRangeWhenSpawnChest;

    public List<GalleryM3ChestDescription> ChestDescriptions
    {
      get
      {
        return this._chestDescriptions;
      }
    }

    public List<GalleryM3ChestWeight> FirstPassSpawnChances
    {
      get
      {
        return this._firstPassSpawnChances;
      }
    }

    public List<GalleryM3ChestWeight> NextPassSpawnChances
    {
      get
      {
        return this._nextPassSpawnChances;
      }
    }

    public List<GalleryM3ChestWeight> TutorialSpawnChances
    {
      get
      {
        return this._tutorialSpawnChances;
      }
    }

    public GalleryM3ChestTypes GetLessValuableChest(GalleryM3ChestTypes t)
    {
      var current = this._chestDescriptions.FirstOrDefault(c => c.ChestType == t);
      if (current == null)
      {
        return GalleryM3ChestTypes.Unknown;
      }

      // Finds the largest PuzzlePiecesCount strictly below the current chest's count. For example,
      // with counts 3, 6 and 10 and a current count of 10, the result is 6. Because the scan
      // starts at 0, counts of zero or below are never chosen.
      var maxPuzzlesCount = 0;

      foreach (var curDesc in this._chestDescriptions)
      {
        if (curDesc.PuzzlePiecesCount < current.PuzzlePiecesCount && curDesc.PuzzlePiecesCount > maxPuzzlesCount)
        {
          maxPuzzlesCount = curDesc.PuzzlePiecesCount;
        }
      }

      // No smaller positive count exists, for example when the current chest is already the
      // cheapest, so there is nothing to step down to.
      if (maxPuzzlesCount == 0)
      {
        return GalleryM3ChestTypes.Unknown;
      }

      // If several chests share that count, the first one in the list is returned.
      var found = this._chestDescriptions.FirstOrDefault(c => c.PuzzlePiecesCount == maxPuzzlesCount);
      return found == null ? GalleryM3ChestTypes.Unknown : found.ChestType;
    }

    public Vector2 ObjectivesCompletionRangeWhenSpawnChest
    {
      get
      {
        return this._objectivesCompletionRangeWhenSpawnChest;
      }
    }

    public int LastTutorialLevel
    {
      get
      {
        return this._lastTutorialLevel;
      }
    }
  }
}
