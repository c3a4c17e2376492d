/*
 * Declares a game rule that is switched on with Start and off with Stop.
 */
namespace Match3
{
    public interface IGameRule
    {
        void Start();
        void Stop();
    }
}
