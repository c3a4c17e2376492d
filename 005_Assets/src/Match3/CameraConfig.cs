/*
 * Fixed camera settings: a base screen width of 1080 pixels and 100 pixels per unit.
 */
using Common;

namespace Match3
{
    public class CameraConfig : ICameraConfig
    {
        public int BaseScreenWidth => 1080;

        public float PixelsPerUnit => 100f;
    }
}
