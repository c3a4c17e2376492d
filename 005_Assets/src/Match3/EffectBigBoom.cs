/*
 * Adds no members, so it behaves exactly like its M3Effect base.
 */
using UnityEngine;

namespace Match3
{
    public class EffectBigBoom : M3Effect
    {

    }
}
