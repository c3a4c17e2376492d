/*
 * Declares a mover that sends a named character to a named point in a named location, facing a
 * CharacterDirection.
 */
using Common;

namespace Match3Museum
{
    public interface ICharacterMoveManager
    {
        void MoveCharacterToPoint(string locationName, string characterName, string pointName,
            CharacterDirection direction);
    }
}
