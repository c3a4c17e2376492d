namespace Assets.scripts.Common.NewItemsNotifications
{
    /// <summary>
    /// Hands the new-item notices of its modifiers on to the new items manager.
    /// </summary>
    public interface INewItemsModifierController
    {
    }
}
