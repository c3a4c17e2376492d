using Common;

namespace Match3
{
    /// <summary>
    /// A pooled effect visual: shown by Activate for its duration, of which the action time is
    /// spent moving.
    /// </summary>
    public interface IEffectComponentHolder : IItemComponent, IActiveEffect
    {
        void Activate();

        void Deactivate();

        float GetDuration();

        float GetActionTime();
    }
}
