/*
 * Holds game tuning values as a Unity ScriptableObject asset and exposes them read-only through
 * IConfigs. The values are set on the asset in the editor through the serialized private fields.
 */
using Common;
using UnityEngine;

namespace Match3Museum
    {
    public class MuseumConfig : ScriptableObject, IConfigs
        {
        [SerializeField] private int _saveUserInterval;
        [SerializeField] private int _maxUserLife;
        [SerializeField] private int _lifeAccumulationTime;

        /// <summary>
        /// Scales the screen size to get the mask render texture size; it defaults to 0.1.
        /// </summary>
        [SerializeField, Header("texture (width,height) * _fadeTextureScaleCoeff")]
        private float _fadeTextureScaleCoeff = 0.1f;

        /// <summary>
        /// Visitor wait bounds are in seconds, with defaults of 2 for the maximum and 1 for the
        /// minimum.
        /// </summary>
        [SerializeField, Header("макс. время гуляния возле артефакта (сек) ")]
        private float _visitorMaxWaitTime = 2;

        [Header("мин. время гуляния возле артефакта  (сек) "), SerializeField]
        private float _visitorMinWaitTime = 1;

        /// <summary>
        /// The int field widens to double here.
        /// </summary>
        public double SaveUserInterval => _saveUserInterval;
        public int MaxEnergy => _maxUserLife;
        public int EnergyAccumulationTime => _lifeAccumulationTime;
        public float FadeTextureScaleCoeff => _fadeTextureScaleCoeff;
        public float VisitorMaxWaitTime => _visitorMaxWaitTime;
        public float VisitorMinWaitTime => _visitorMinWaitTime;

        /// <summary>
        /// Initialize does nothing here; it exists to satisfy the interface.
        /// </summary>
        public void Initialize()
            {
            }
        }
    }
