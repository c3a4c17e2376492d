/*
 * Serializable point with a facing direction, a name and animations; the name and the animation
 * list start empty.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    [Serializable]
    public class PointData
    {
        public CharacterDirection direction;
        public string pointName = string.Empty;
        public List<TypeOfAnimation> animations = new List<TypeOfAnimation>();
    }
}
