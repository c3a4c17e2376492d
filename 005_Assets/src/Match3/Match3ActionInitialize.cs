/*
 * Records the starting board as a map from slot index to item type. Serialize flattens the map
 * into a list of small index/item dictionaries, DeSerialize rebuilds the map from that list, and
 * replay hands the whole map to the slots manager's Initialize.
 */
namespace Match3
{
    using Common;
    using System.Collections.Generic;
    using Zenject;

    public class Match3ActionInitialize : RecordAction
    {
        private Dictionary<int, ItemType> _data = new Dictionary<int, ItemType>();

        public Match3ActionInitialize()
        {

        }

        [Inject]
        public Match3ActionInitialize(Dictionary<int, ItemType> data)
        {
            // The given dictionary is kept as is, not copied, so DeSerialize's Clear would also
            // empty the caller's map.
            this._data = data;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
            _data.Clear();
            List<object> list = ParseUtils.ParseList<object>("data", dic, new List<object>());
            for (int i = 0; i < list.Count; i++)
            {
                // Each list entry must be a string-keyed dictionary, since any other element
                // throws on this cast, and a repeated index throws from Dictionary.Add.
                Dictionary<string, object> dictionary = (Dictionary<string, object>)list[i];
                int index = ParseUtils.Parse("index", dictionary, -1);
                ItemType item = (ItemType)ParseUtils.Parse("item", dictionary, 0);
                _data.Add(index, item);
            }
        }

        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            List<object> list = new List<object>();
            foreach (KeyValuePair<int, ItemType> item in _data)
            {
                Dictionary<string, object> dictionary2;
                Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
                dictionary3.Add("index", item.Key);
                // Item types are stored as ints, matching the cast on read.
                dictionary3.Add("item", (int)item.Value);
                dictionary2 = dictionary3;
                list.Add(dictionary2);
            }
            dictionary.Add("data", list);
            dictionary.Add("class", ((object)this.GetType()).ToString());
            return dictionary;
        }

        public override void Accept(ISlotsManager slotsManager)
        {
            slotsManager.Initialize(_data);
        }
    }
}
