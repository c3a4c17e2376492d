/*
 * Records a cheat that puts a given item type at a board index. Both values are written to a
 * dictionary and restored from it, and replay asks the slots manager to replace the item at that
 * index.
 */
namespace Match3
{
    using Common;
    using System.Collections.Generic;
    using Zenject;

    public class Match3ActionCheatCreateItem : RecordAction
    {
        private int _index;
        private ItemType _item;

        public Match3ActionCheatCreateItem()
        {

        }

        [Inject]
        public Match3ActionCheatCreateItem(int index, ItemType item)
        {
            this._index = index;
            this._item = item;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            _index = ParseUtils.Parse("index", dic, -1);
            // The item type is stored as its integer value, so 0 is the default here and the read
            // must match the int cast in Serialize.
            _item = (ItemType)ParseUtils.Parse("item", dic, 0);
        }

        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("index", _index);
            dictionary.Add("item", (int)_item);
            dictionary.Add("class", ((object)this.GetType()).ToString());
            return dictionary;
        }

        public override void Accept(ISlotsManager slotsManager)
        {
            slotsManager.ReplaceItem(_index, _item);
        }
    }
}
