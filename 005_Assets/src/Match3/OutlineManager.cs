/*
 * Chooses the border sprite for a board cell, taking x = 0 as left and y = 0 as bottom. Sprites
 * come from a cache that Initialize must fill before GetOutline is called. Corners are tested
 * before edges, so a corner cell gets its corner sprite, and inner cells get null.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public class OutlineManager : IOutlineManager
    {
        private readonly IResourcesManager _resourcesManager;
        private Dictionary<Outline, Sprite> _cache = new Dictionary<Outline, Sprite>();
        public OutlineManager(IResourcesManager resourcesManager)
        {
            _resourcesManager = resourcesManager;
        }
        public Sprite GetOutline(int x, int y, Vector2Int fieldSize)
        {
            if (x == 0 && y == 0)
            {
                return _cache[Outline.left_bottom];
            }
            if (x == 0 && y == fieldSize.y - 1)
            {
                return _cache[Outline.left_top];
            }
            if (x == fieldSize.x - 1 && y == fieldSize.y - 1)
            {
                return _cache[Outline.right_top];
            }
            if (x == fieldSize.x - 1 && y == 0)
            {
                return _cache[Outline.right_bottom];
            }
            if (y == fieldSize.y - 1)
            {
                return _cache[Outline.top];
            }
            if (x == fieldSize.x - 1)
            {
                return _cache[Outline.right];
            }
            if (x == 0)
            {
                return _cache[Outline.left];
            }
            if (y == 0)
            {
                return _cache[Outline.bottom];
            }
            // Example on a 5x4 board: (2,3) gives top, (4,0) gives right_bottom, and (2,2) reaches
            // this line.
            return null;

        }
        public void Initialize()
        {
            _cache.Clear();
            // Steps through Outline values from Undefined while the underlying number is below 9.
            // The Clear above keeps Add from throwing on duplicate keys when this runs again.
            for (Outline i = Outline.Undefined; (int)i < 9; i++)
            {
                Sprite sprite = _resourcesManager.LoadResource<Sprite>("outline_" + i);
                _cache.Add(i, sprite);
            }
        }
    }
}
