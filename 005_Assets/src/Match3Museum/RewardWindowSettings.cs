using System;

namespace Match3Museum
{
    /// <summary>
    /// Config entry of the reward visual config for reward windows.
    /// </summary>
    [Serializable]
    public class RewardWindowSettings
    {
    }
}
