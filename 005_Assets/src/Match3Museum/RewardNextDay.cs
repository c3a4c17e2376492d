/*
 * Serializable next-day reward whose amounts are set in the inspector and exposed through
 * RewardBase's read-only overrides; fields left unset read as 0.
 */
using System;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    [Serializable]
    public class RewardNextDay : RewardBase
    {
        [SerializeField, Header("Награда монеты")]
        private int _money;

        [SerializeField, Header("Награда звезды")]
        private int _stars;

        [SerializeField, Header("Награда бомбы")]
        private int _bombs;

        [SerializeField, Header("Награда молнии")]
        private int _lightnings;    
        
        [SerializeField, Header("Награда бомба и молнии")]
        private int _bombAndLightnings;

        /// <summary>
        /// Backs the Shovels property.
        /// </summary>
        [SerializeField, Header("Награда кирки")]
        private int _pike;


        [SerializeField, Header("Награда молнии")]
        private int _lifes;
        
        /// <summary>
        /// Each override returns its field unchanged, with no scaling or checks.
        /// </summary>
        public override int Lightnings
        {
            get { return _lightnings; }
        }

        public override int BombAndLightnings
        {
            get { return _bombAndLightnings; }
        }

        public override int Money
        {
            get
            {
                return _money;
            }
        }

        public override int Bombs
        {
            get
            {
                return _bombs;
            }
        }

        public override int Stars
        {
            get
            {
                return _stars;
            }
        }

        /// <summary>
        /// Served from _pike, the only property whose backing field has a different name.
        /// </summary>
        public override int Shovels
        {
            get { return _pike; }
        }

        public override int Lifes
        {
            get { return _lifes; }
        }
    }
}
