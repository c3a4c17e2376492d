namespace Match3Museum
{
    /// <summary>
    /// Offers more moves when a level's turns are spent; event mechanics mark what the player would
    /// lose by giving up.
    /// </summary>
    public interface IOutOfMovesHelper
    {
        void SetDontGiveUpState(DontGiveUpType type, bool state);

        void AddExternalGiveUpItem(DontGiveUpType type);

        void RemoveExternalGiveUpItem(DontGiveUpType type);
    }
}
