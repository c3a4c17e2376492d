/*
 * Serializable record of an animation, its blend position and idle type.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
	[Serializable]
	public class AnimationIdleData
	{
		public TypeOfAnimation animation;
		public Vector2 blendPosition;
		public IdleAnimationType AnimationType;
    }
}
