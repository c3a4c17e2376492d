/*
 * Tracks which character points are taken, with calls to take, free and check them.
 */
namespace Match3Museum
{
    public interface ITakenPoints
    {
        void TakePoint(CharacterPointData pointData);
        void FreePoint(CharacterPointData pointData);
        bool IsFreePoint(CharacterPointData pointData);
    }
}
