/*
 * Stores a flag and a DontGiveUpType and writes them to a data repository under the keys "state"
 * and "type", reading them back from the same keys.
 */
using Assets.scripts.Common;

namespace Match3Museum
{
    public class DontGiveUpState: ISerializableToRepository
    {
        private bool _state;
        private DontGiveUpType _currencyItemType;

        public DontGiveUpState(bool state, DontGiveUpType currencyItemType)
        {
            _state = state;
            _currencyItemType = currencyItemType;
        }

        /// <summary>
        /// Leaves the flag false and the type at the enum's default until DeSerialize fills them.
        /// </summary>
        public DontGiveUpState()
        {
        }

        public bool State
        {
            get { return _state; }
            set { _state = value; }
        }

        public DontGiveUpType Type
        {
            get { return _currencyItemType; }
        }

        #region ISerializable

        public void Serialize(IDataRepository dic)
        {
            dic.Put("state", _state);
            dic.Put("type", _currencyItemType);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // A missing "state" key reads back as false, and DeSerialize returns true whatever it
            // found.
            _state = dic.Get("state", false);
            _currencyItemType = dic.Get<DontGiveUpType>("type");
            return true;
        }

        #endregion
    }
}
