/*
 * The ways a destroyable item's visual is given: unknown, a sprite or a prefab.
 */
namespace Match3
{
    public enum DestroyableItemVisualTypes
    {
        Unknown,
        Sprite,
        Prefab
    }
}
