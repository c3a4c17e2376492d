/*
 * Records a swap between two board indices and writes both indices plus the type name to a
 * dictionary. It restores both indices with -1 as their default and replays the move through the
 * swap manager's ProcessSwap.
 */
namespace Match3
{
    using Common;
    using System.Collections.Generic;
    using Zenject;

    public class Match3ActionSawp : RecordAction
    {
        private int _indexFrom;
        private int _indexTo;

        public Match3ActionSawp()
        {

        }

        [Inject]
        public Match3ActionSawp(int indexFrom, int indexTo)
        {
            this._indexFrom = indexFrom;
            this._indexTo = indexTo;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            _indexFrom = ParseUtils.Parse("indexFrom", dic, -1);
            _indexTo = ParseUtils.Parse("indexTo", dic, -1);
        }

        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("indexFrom", _indexFrom);
            dictionary.Add("indexTo", _indexTo);
            dictionary.Add("class", ((object)this.GetType()).ToString());
            return dictionary;
        }

        /// <summary>
        /// Only this overload is overridden, so the action does nothing when it is visited by the
        /// slots, level or navigation managers.
        /// </summary>
        public override void Accept(ISwapItemsManager swapItemsManager)
        {
            swapItemsManager.ProcessSwap(_indexFrom, _indexTo);
        }
    }
}
