using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// The level in play, read from its data file: "size" [width, height], "items" (the item types
    /// the layout's digits 1, 2, ... name), "layout" (rows from the top; '*' is a random item) and
    /// optional "borders", the walls: the slot's "x" and "y" (counted from the bottom) and its "side",
    /// with "border_hp" hits each (1 when not given).
    /// optional "borders", the walls: the slot's "x" and "y" (counted from the bottom) and its "side";
    /// "turns" or "time" (seconds), "objectives" (each an "item" and its "amount") and the "coins" a win
    /// pays.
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

        public List<KeyValuePair<Vector2Int, ItemType>> Borders { get; private set; }

        public int BorderHp { get; private set; }
        public IGameType GameType { get; private set; }

        public int Amount { get; private set; }

        public List<KeyValuePair<ItemType, int>> Objectives { get; private set; }

        public int Coins { get; private set; }

        public bool IsHardLevel { get; private set; }

        public void Load(string json)
        {
            var data = (Dictionary<string, object>)MiniJSON.jsonDecode(json);
            var size = (List<object>)data["size"];
            FieldSize = new Vector2Int(Convert.ToInt32(size[0]), Convert.ToInt32(size[1]));
            _items = ((List<object>)data["items"]).Select(i => (ItemType)Enum.Parse(typeof(ItemType), (string)i)).ToList();
            _layout = ((List<object>)data["layout"]).Cast<string>().ToList();
            Borders = data.ContainsKey("borders") ? ((List<object>)data["borders"]).Cast<Dictionary<string, object>>()
                .Select(b => new KeyValuePair<Vector2Int, ItemType>(new Vector2Int(Convert.ToInt32(b["x"]), Convert.ToInt32(b["y"])), (ItemType)Enum.Parse(typeof(ItemType), (string)b["side"])))
                .ToList() : new List<KeyValuePair<Vector2Int, ItemType>>();
            BorderHp = data.ContainsKey("border_hp") ? Convert.ToInt32(data["border_hp"]) : 1;
            GameType = data.ContainsKey("time") ? new GameTypeTime() : (IGameType)new GameTypeNumberOfTurns();
            Amount = Convert.ToInt32(data.ContainsKey("time") ? data["time"] : data.ContainsKey("turns") ? data["turns"] : 0);
            Objectives = data.ContainsKey("objectives") ? ((List<object>)data["objectives"]).Cast<Dictionary<string, object>>()
                .Select(o => new KeyValuePair<ItemType, int>((ItemType)Enum.Parse(typeof(ItemType), (string)o["item"]), Convert.ToInt32(o["amount"])))
                .ToList() : new List<KeyValuePair<ItemType, int>>();
            Coins = data.ContainsKey("coins") ? Convert.ToInt32(data["coins"]) : 0;
            IsHardLevel = data.ContainsKey("hard") && Convert.ToBoolean(data["hard"]);
        }

        public ItemType GetItem(int x, int y)
        {
            var cell = _layout[FieldSize.y - 1 - y][x];
            return cell == '*' ? _itemsGenerator.GetItem() : _items[cell - '1'];
        }
    }
}
