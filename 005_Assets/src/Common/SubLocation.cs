/*
 * Named sub-area, marked serializable, whose extent is given by begin and end X/Y values.
 */
using System;

namespace Common
{
    [Serializable]
    public class SubLocation
    {
        public string Name = string.Empty;
        public int beginAreaX;
        public int beginAreaY;
        public int endAreaX;
        public int endAreaY;
    }
}
