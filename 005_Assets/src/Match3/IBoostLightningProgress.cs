namespace Match3
{
    /// <summary>
    /// The lightning meter's view.
    /// </summary>
    public interface IBoostLightningProgress
    {
        void SetProgress(float normilizedProgress);

        void PlayEffectProgress();
    }
}
