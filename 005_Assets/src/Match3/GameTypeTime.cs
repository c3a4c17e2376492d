/*
 * Second empty IGameType implementation with no members or behaviour of its own.
 */
namespace Match3
{
    public class GameTypeTime : IGameType
    {
        
    }
}
