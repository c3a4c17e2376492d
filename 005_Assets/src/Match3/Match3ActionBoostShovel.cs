/*
 * Records a shovel boost used at one board index. The action can be written to a string-keyed
 * dictionary, read back, and replayed by calling UseShovel on the level manager.
 */
namespace Match3
{
    using Common;
    using System.Collections.Generic;
    using Zenject;

    public class Match3ActionBoostShovel : RecordAction
    {
        private int _indexWhere;

        public Match3ActionBoostShovel()
        {

        }

        [Inject]
        public Match3ActionBoostShovel(int indexWhere)
        {
            this._indexWhere = indexWhere;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            // -1 is passed to ParseUtils as the default for this key.
            _indexWhere = ParseUtils.Parse("indexWhere", dic, -1);
        }

        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            // The runtime type name is stored under "class" next to the index.
            dictionary.Add("class", ((object)this.GetType()).ToString());
            dictionary.Add("indexWhere", _indexWhere);
            return dictionary;
        }

        public override void Accept(IMatch3LevelManager match3LevelManager)
        {
            match3LevelManager.UseShovel(_indexWhere);
        }
    }
}
