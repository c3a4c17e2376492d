/*
 * Reads the shared level settings from a JSON text asset once, in the constructor, and exposes
 * them as read-only properties. A missing asset, a missing key or a value of the wrong shape
 * throws during construction, so an instance exists only when every property was filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Settings shared by all levels, from Resources/Match3/common_level_config. A search pattern's
    /// points and target are offsets from the second tile of a pair of equal items.
    /// </summary>
    public class CommonLevelConfig : ICommonLevelConfig
    {
        /// <summary>
        /// Resources path of the JSON text asset, without the file extension.
        /// </summary>
        private const string ConfigPath = "Match3/common_level_config";

        public CommonLevelConfig()
        {
            // The JSON root must be an object; MiniJSON returns it as a dictionary with string
            // keys.
            var data = (Dictionary<string, object>)MiniJSON.jsonDecode(Resources.Load<TextAsset>(ConfigPath).text);
            // Numbers go through Convert, so any numeric type the parser returns is accepted.
            AmountMatches = Convert.ToInt32(data["amount_matches"]);
            MaxLevel = Convert.ToInt32(data["max_level"]);
            SlotSize = ToVector2(data["slot_size"]);
            Padding = ToVector2(data["padding"]);
            SwapItemSpeed = Convert.ToSingle(data["swap_item_speed"]);
            DropItemStartSpeed = Convert.ToSingle(data["drop_item_start_speed"]);
            PatternHorisontalSearch = ToPatterns(data["pattern_horizontal_search"]);
            PatternVerticalSearch = ToPatterns(data["pattern_vertical_search"]);
        }

        public int AmountMatches { get; private set; }

        public int MaxLevel { get; private set; }

        public Vector2 SlotSize { get; private set; }

        public Vector2 Padding { get; private set; }

        public float SwapItemSpeed { get; private set; }

        public float DropItemStartSpeed { get; private set; }

        public List<PatternData> PatternHorisontalSearch { get; private set; }

        public List<PatternData> PatternVerticalSearch { get; private set; }

        /// <summary>
        /// A vector is a JSON array of at least two numbers, e.g. [64, 64] gives (64, 64); any
        /// extra entries are ignored.
        /// </summary>
        private static Vector2 ToVector2(object value)
        {
            var list = (List<object>)value;
            return new Vector2(Convert.ToSingle(list[0]), Convert.ToSingle(list[1]));
        }

        private static Vector2Int ToVector2Int(object value)
        {
            var list = (List<object>)value;
            return new Vector2Int(Convert.ToInt32(list[0]), Convert.ToInt32(list[1]));
        }

        /// <summary>
        /// Each entry must be an object holding a pattern array of [x, y] pairs and a target pair.
        /// For example, pattern [[1,0],[2,0]] with target [0,0] gives two points and the target
        /// (0,0).
        /// </summary>
        private static List<PatternData> ToPatterns(object value)
        {
            return ((List<object>)value).Cast<Dictionary<string, object>>().Select(p => new PatternData
            {
                pattern = ((List<object>)p["pattern"]).Select(ToVector2Int).ToList(),
                target = ToVector2Int(p["target"])
            }).ToList();
        }
    }
}
