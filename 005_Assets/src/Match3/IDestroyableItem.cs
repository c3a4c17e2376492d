/*
 * Declares the hit points, maximum and properties of a damageable item, where damage may skip the
 * visual update.
 */
namespace Match3
{
    public interface IDestroyableItem
    {
        int HP { get; }

        int MaxHp { get; }

        ItemProperties Properties { get; }

        void SetProperties(ItemProperties properties);

        void ResetHP();

        void SetDamage(int damage, bool updateVisual);
    }
}
