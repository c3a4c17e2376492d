/*
 * Declares the loaded level's data: field size, walls and their hit points, game type and amount,
 * objectives, coins and difficulty. Load fills it from JSON text, and GetItem reads one cell.
 */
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
        IGameType GameType { get; }

        int Amount { get; }

        List<KeyValuePair<ItemType, int>> Objectives { get; }

        int Coins { get; }

        bool IsHardLevel { get; }

        ItemType GetItem(int x, int y);

        void Load(string json);
    }
}
