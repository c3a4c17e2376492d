/*
 * Holds one serializable grid cell: its x and y position, index, depth, position on screen and
 * tile type, all kept in private fields marked for Unity serialization. The constructor delegates
 * to Update, so an existing node can be set up again in place. Whether a move into the node is
 * allowed is decided by the caller-supplied INodeWalkable.
 */
using System;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class MyPathNode : IMapNode<TypeOfTile>, IPathNode<INodeWalkable>
    {
        #region IPathNode<Types.PassabilityType> Members

        public int X
        {
            get => _x;
            private set => _x = value;
        }

        public int Y
        {
            get => _y;
            private set => _y = value;
        }

        public int Index
        {
            get => index;
            private set => index = value;
        }

        public Vector3 VisualPosition
        {
            get => _visualPosition;
            set => _visualPosition = value;
        }

        public int Depth
        {
            get => _depth;
            private set => _depth = value;
        }

        public TypeOfTile TypeTile
        {
            get => _passability;
            set => _passability = value;
        }

        public MyPathNode(int depth, TypeOfTile typePassability, int x, int y, int index, Vector3 realPos) 
        {
            Update(depth, typePassability, x, y, index, realPos);
        }

        public void Update(int depth,TypeOfTile typePassability,  int x, int y, int index, Vector3 realPos)
        {
            Depth = depth;
            TypeTile = typePassability;
            X = x;
            Y = y;
            Index = index;

            // The z part is forced to 0 on every update, so stored positions always lie in the z =
            // 0 plane whatever realPos held.
            realPos.z = 0f;
            VisualPosition = realPos;
        }

        /// <summary>
        /// The node passes its own Index and tile type to the walkability check; the curreIndex
        /// argument is not used.
        /// </summary>
        public bool IsWalkable(int xFrom, int yFrom, int curreIndex, INodeWalkable nodeWalkable)
        {
            //true if we can go
            return nodeWalkable.IsWalkable<TypeOfTile>(xFrom, yFrom, Index, TypeTile);
        }

        public string DebugNode()
        {
            return "X = " + X + " Y=" + Y;
        }

        #endregion

        #region Внутренние данные

        [SerializeField]
        private int _x;
        [SerializeField]
        private int _y;
        [SerializeField]
        private int index;
        [SerializeField]
        private int _depth;
        [SerializeField]
        private Vector3 _visualPosition;
        [SerializeField]
        private TypeOfTile _passability;

        #endregion
    }
}
