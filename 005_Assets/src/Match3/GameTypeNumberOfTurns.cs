/*
 * Marker type implementing IGameType that adds no members or behaviour of its own.
 */
namespace Match3
{
    public class GameTypeNumberOfTurns : IGameType
    {
        
    }
}
