/*
 * Fills a caller-supplied list of objective GameObjects that is passed by reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public interface IProgressedObjectives
    {
        void FillObjectives(ref List<GameObject> arrObjectives);
    }
}
