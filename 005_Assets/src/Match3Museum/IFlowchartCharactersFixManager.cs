/*
 * Declares two character fix-ups: cleaning unused characters and spawning absent ones.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface IFlowchartCharactersFixManager
    {
        void CleanUnusedCharacters();

        void SpawnAbsentCharacters();
    }
}
