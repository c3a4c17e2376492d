/*
 * A two-value choice of Before (0) or After (1).
 */
using DG.Tweening;
using UnityEngine;

namespace Match3Museum
{ 
    public enum AnimationTotalInfoType
    {
        Before = 0,
        After = 1
    }
}
