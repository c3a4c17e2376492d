namespace Assets.scripts._api.InteractiveObject.Loader
{
    /// <summary>
    /// A loading in progress, held by the transactions holder until it ends.
    /// </summary>
    public interface ILoadingInteractiveTransaction
    {
    }
}
