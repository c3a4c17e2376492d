/*
 * Creates an INewItemsModifier for a NewItemsModifierTypes value.
 */
namespace Assets.scripts.Common.NewItemsNotifications
{
    public interface INewItemsModifierFactory
    {
        INewItemsModifier Create(NewItemsModifierTypes type);
    }
}
