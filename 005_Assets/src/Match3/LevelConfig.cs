using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// The level in play, read from its data file: "size" [width, height], "items" (the item types
    /// the layout's digits 1, 2, ... name) and "layout" (rows from the top; '*' is a random item).
    /// </summary>
    public class LevelConfig : ILevelConfig
    {
        private readonly IItemsGenerator _itemsGenerator;
        private List<string> _layout = new List<string>();
        private List<ItemType> _items = new List<ItemType>();

        public LevelConfig(IItemsGenerator itemsGenerator)
        {
            _itemsGenerator = itemsGenerator;
        }

        public Vector2Int FieldSize { get; private set; }

        public int Length => FieldSize.x * FieldSize.y;

        public void Load(string json)
        {
            var data = (Dictionary<string, object>)MiniJSON.jsonDecode(json);
            var size = (List<object>)data["size"];
            FieldSize = new Vector2Int(Convert.ToInt32(size[0]), Convert.ToInt32(size[1]));
            _items = ((List<object>)data["items"]).Select(i => (ItemType)Enum.Parse(typeof(ItemType), (string)i)).ToList();
            _layout = ((List<object>)data["layout"]).Cast<string>().ToList();
        }

        public ItemType GetItem(int x, int y)
        {
            var cell = _layout[FieldSize.y - 1 - y][x];
            return cell == '*' ? _itemsGenerator.GetItem() : _items[cell - '1'];
        }
    }
}
