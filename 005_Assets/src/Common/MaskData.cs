/*
 * A plain holder for a width, a height and a one-dimensional array of pixel colours.
 */
using UnityEngine;

namespace Common
{
    public class MaskData
    {
        public int width;
        public int height;
        public Color[] pixels;
    }
}
