/*
 * A Unity-serializable mapping from a celebration type to the window type shown for its reward.
 */
using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using UnityEngine;

namespace Match3
{
    [Serializable]
    public class EventRewardItemWindowInfo
    {
        [SerializeField]
        public CelebrationTypeInfo CelebrationTypeInfo;

        [SerializeField]
        public LogicAtomWindow WindowType;
    }
}
