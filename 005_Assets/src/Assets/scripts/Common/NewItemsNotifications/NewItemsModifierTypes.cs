namespace Assets.scripts.Common.NewItemsNotifications
{
    /// <summary>
    /// Unknown comes first, so a default value names no modifier.
    /// </summary>
    public enum NewItemsModifierTypes
    {
        Unknown,
        CharacterCustomization,
        Puzzle,                     // For puzzles on menu screen
    }
}
