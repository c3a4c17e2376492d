/*
 * A ScriptableObject asset whose four inspector-set strings, two music names and two event block
 * names, are exposed read-only through IValentineConfig.
 */
using UnityEngine;

namespace Match3Museum
{
    public class ValentineConfig : ScriptableObject, IValentineConfig
    {
        /// <summary>
        /// Private serialized fields: the asset sets them, and code only reads them through the
        /// properties.
        /// </summary>
        [SerializeField] private string _backgroundMusic;
        [SerializeField] private string _bonusLevelBackgroundMusic;
        [SerializeField] private string _endingEventBlockName;
        [SerializeField] private string _finalEventBlockName;

        public string BackgroundMusic => _backgroundMusic;

        public string BonusLevelBackgroundMusic => _bonusLevelBackgroundMusic;

        public string EndingEventBlockName => _endingEventBlockName;

        public string FinalEventBlockName => _finalEventBlockName;
    }
}
