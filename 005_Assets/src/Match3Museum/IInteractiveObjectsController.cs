namespace Match3Museum
{
    /// <summary>
    /// The improvements of interactive objects the player has bought.
    /// </summary>
    public interface IInteractiveObjectsController
    {
        void Buy(InteractiveObjectsNames name, int improvementIndex, bool isSaveNeeded);
    }
}
