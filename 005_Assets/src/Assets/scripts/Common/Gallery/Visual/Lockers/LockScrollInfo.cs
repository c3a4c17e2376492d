/*
 * Holds two inspector-serialized settings, a scroll locker type and a hard-reset flag, behind
 * read-only properties so code can read them but never assign them.
 */
namespace Assets.scripts.Common.Gallery.Visual.Lockers
{
    [System.Serializable]
    public class LockScrollInfo
    {
        [UnityEngine.SerializeField] private ScrollLockerTypes _type;
        [UnityEngine.SerializeField] private bool _hardReset;

        #region Properties

        public ScrollLockerTypes Type
        {
            get { return _type; }
        }

        public bool HardReset
        {
            get { return _hardReset; }
        }

        #endregion

        public LockScrollInfo()
        {
        }
    }
}
