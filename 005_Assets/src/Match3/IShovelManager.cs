/*
 * Tracks shovel state with activate, use and reset calls, plus flags for active and allowed.
 */
namespace Match3
{
    public interface IShovelManager
    {
        bool IsActiveShovel { get; }

        bool CanUseShovel { get; set; }

        void ActivateShovel();

        void ResetShovel();

        void UseShovel();
    }
}
