using UnityEngine;

namespace Match3
{
    public interface ILevelConfig
    {
        Vector2Int FieldSize { get; }

        int Length { get; }

        ItemType GetItem(int x, int y);

        void Load(string json);
    }
}
