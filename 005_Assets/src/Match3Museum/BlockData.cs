using Common;
using Fungus;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Хранит информацию о блоке
    /// </summary>
    public class BlockData
    {
        /// <summary>
        /// A Fungus block paired with a 2D position.
        /// </summary>
        public Fungus.Block block;
        public Vector2 position;
    }
}
