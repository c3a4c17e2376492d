/*
 * Lists auto-scroll damping modes: default, slow fade-out or custom.
 */
using UnityEngine;
using DG.Tweening;

namespace Match3Museum
{
    public enum AutoScrollDampMode
    {
        DEFAULT = 0,
		SLOW_FADE_OUT = 1,
		CUSTOM = 2
    }
}
