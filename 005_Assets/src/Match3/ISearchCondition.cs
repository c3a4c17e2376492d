/*
 * Contract for checking a slot; the ref parameter lets implementations report an item type.
 */
namespace Match3
{
    public interface ISearchCondition
    {
        #region Methods:Public
        bool CheckConditions( ISlot slot, ref ItemType itemType );
        #endregion
    }
}
