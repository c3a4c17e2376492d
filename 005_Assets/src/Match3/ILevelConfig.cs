using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public interface ILevelConfig
    {
        Vector2Int FieldSize { get; }

        int Length { get; }

        List<KeyValuePair<Vector2Int, ItemType>> Borders { get; }

        int BorderHp { get; }

        ItemType GetItem(int x, int y);

        void Load(string json);
    }
}
