/*
 * Contract that maps one Vector2 coordinate to another through Normalize.
 */
using UnityEngine;

namespace Assets.scripts.Common.Camera
{
    public interface IScreenBoundsHelper
    {
        Vector2 Normalize(Vector2 coords);
    }
}
