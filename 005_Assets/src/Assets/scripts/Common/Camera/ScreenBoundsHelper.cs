/*
 * Scales pixel coordinates to fractions of the screen: (540, 960) on a 1080x1920 screen gives
 * (0.5, 0.5).
 */
using UnityEngine;

namespace Assets.scripts.Common.Camera
{
  public class ScreenBoundsHelper : IScreenBoundsHelper
  {
    public Vector2 Normalize(Vector2 coords)
    {
      return new Vector2(coords.x / Screen.width, coords.y / Screen.height);
    }
  }
}
