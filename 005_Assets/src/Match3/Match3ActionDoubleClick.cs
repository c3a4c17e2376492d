/*
 * Records a double click on one board index. It is stored as a dictionary with the type name under
 * "class", read back, and replayed through the level manager's DoubleClick.
 */
namespace Match3
{
    using Common;
    using System.Collections.Generic;
    using Zenject;

    public class Match3ActionDoubleClick : RecordAction
    {
        private int _indexWhere;

        public Match3ActionDoubleClick()
        {

        }

        [Inject]
        public Match3ActionDoubleClick(int indexWhere)
        {
            this._indexWhere = indexWhere;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            // -1 is passed as the default for this key, matching the other index-based actions.
            _indexWhere = ParseUtils.Parse("indexWhere", dic, -1);
        }

        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("class", ((object)this.GetType()).ToString());
            dictionary.Add("indexWhere", _indexWhere);
            return dictionary;
        }

        public override void Accept(IMatch3LevelManager match3LevelManager)
        {
            match3LevelManager.DoubleClick(_indexWhere);
        }
    }
}
