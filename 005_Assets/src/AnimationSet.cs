/*
 * Serializable holder that exposes one animation type for editing in the Unity inspector.
 */
using System;
using Common;
using DG.Tweening;
using UnityEngine;

[Serializable]
class AnimationSet
{
    [SerializeField]
    public TypeOfAnimation typeAnimation;
}
