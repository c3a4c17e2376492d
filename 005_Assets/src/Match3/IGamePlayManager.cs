/*
 * Declares a gameplay manager whose only member is a parameterless Initialize call.
 */
namespace Match3
{
    public interface IGamePlayManager
    {
        void Initialize();
    }
}
