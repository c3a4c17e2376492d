/*
 * Declares a fog view that is initialised with two tile counts, an int and a Vector3, then updated
 * from a list of ints.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public interface IFogVisual
    {
        void Initialize(int countTilesX, int countTilesY, int v, Vector3 zero);
        void UpdateFog(List<int> list);
    }
}
