/*
 * Holds a target cell and two lists of integer grid coordinates, pattern and mask. It round-trips
 * them through a repository under the keys "target", "pattern" and "mask".
 */
using System;
using System.Collections.Generic;
using Match3Museum;
using Assets.scripts.Common;
using DG.Tweening;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public class PatternData : ISerializableToRepository
    {
        public List<Vector2Int> pattern = new List<Vector2Int>();
        public List<Vector2Int> mask = new List<Vector2Int>();
        public Vector2Int target = new Vector2Int();

        /// <summary>
        /// Missing keys fall back to a zero vector and empty lists, and the method always returns
        /// true.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            target = dic.Get("target",Vector2Int.zero);
            pattern = dic.Get("pattern", new List<Vector2Int>());
            mask = dic.Get("mask", new List<Vector2Int>());

            return true;
        }

        public void Serialize(IDataRepository repo)
        {
            repo.Put("target", target);
            repo.Put("pattern", pattern);
            repo.Put("mask", mask);
        }
    }
}
