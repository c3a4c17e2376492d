/*
 * A UI mask that creates a texture of a given size, attaches it to a camera, and shows a shape of
 * a type and size at a point.
 */
using UnityEngine;

namespace Common
{
    public interface IMaskUIComponent
    {
        void SetParent(Transform inTransform);

        void CreateTexture(int width, int height);

        void AssignRTToCamera(Camera cam);

        void Show();

        void Hide();

        void ShowShape(Vector3 point, TypeOfShape circle, int width, int height);
    }
}
