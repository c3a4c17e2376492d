/*
 * A level mechanic for one chain that can be enabled, disabled and reset, and is told when levels
 * are completed.
 */
using Match3Museum;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public interface IEventMechanics
    {
        LevelChainType LevelChainType { get; }

        void Enable();
        void Disable();
        void Reset();

        void CompleteLevel(LevelChainType chainType, int level);
    }
}
