/*
 * Exposes the Transform of a moved treasury effect and sets its animation by hash.
 */
using UnityEngine;

namespace Match3
{
    public interface IMovedTreasuryEffectHolder
    {
        Transform Transform { get; }

        void SetAnimation(int hash);
    }
}
