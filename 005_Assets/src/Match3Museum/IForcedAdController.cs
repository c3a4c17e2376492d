/*
 * Declares a forced video gate with a boolean check and an int Reward.
 */
namespace Match3Museum
{
    public interface IForcedAdController
    {
        int Reward { get; }

        bool CanShowForcedVideo();
    }
}
