/*
 * Declares a cache that looks up a Unity Sprite by its name.
 */
namespace Match3
{
    using UnityEngine;

    public interface ISpritesCache
    {
        Sprite GetSpriteByName(string name);
    }
}
