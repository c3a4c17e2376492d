/*
 * Serializable per-location settings for visitor waves, edited in the Unity inspector: the map,
 * the names a visitor can take, the range of seconds between waves, the range of visitors per
 * wave, the respawn point names and the points with actions. Fields are exposed only through
 * read-only properties, and each concrete subclass supplies its own visitor type.
 */
using System;
using Common;
using UnityEngine;

namespace Common
{
    [Serializable]
    public abstract class AbstractVisitorsInfo
    {
        [Header("Локация")]
        [SerializeField]
        private MapNames _mapName;

        [SerializeField]
        [Header("Возможные имена посетителей")]
        private string[] _charactersNames;

        [SerializeField]
        [Header("Период образования новой волны посетителей (в секундах)")]
        private int _minWavePeriod = 60;

        [SerializeField]
        private int _maxWavePeriod = 180;

        [SerializeField]
        [Header("Количество посетителей в новой волне")]
        private int _minCharactersCount = 1;

        [SerializeField]
        private int _maxCharactersCount = 3;

        [SerializeField]
        [Header("Названия точек респауна для посетителей")]
        private string[] _respPoints;

        [SerializeField]
        [Header("Точки с действиями для посетителей")]
        private CharacterPointData[] _walkablePoints;

        #region Properties

        public MapNames MapName { get { return _mapName; } }

        public string[] CharactersNames { get { return _charactersNames; } }

        public int MinWavePeriod { get { return _minWavePeriod; } }

        public int MaxWavePeriod { get { return _maxWavePeriod; } }

        public int MinCharactersCount { get { return _minCharactersCount; } }

        public int MaxCharactersCount { get { return _maxCharactersCount; } }

        public string[] RespPoints { get { return _respPoints; } }

        public CharacterPointData[] WalkablePoints { get { return _walkablePoints; } }

        public abstract VisitorType Type { get; }

        #endregion
    }
}
