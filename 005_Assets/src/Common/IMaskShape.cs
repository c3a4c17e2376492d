/*
 * A mask shape of some TypeOfShape that can be moved and resized.
 */
using UnityEngine;

namespace Common
{
    public interface IMaskShape : IItemComponent
    {
        TypeOfShape TypeOfShape { get; }

        void SetPosition(Vector3 pos);

        void SetSize(int width, int height);
    }
}
