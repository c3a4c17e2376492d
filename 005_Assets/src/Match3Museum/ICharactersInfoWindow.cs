/*
 * Declares a character info window that takes two Sprites, plus keys rather than final text for
 * the character's name and description.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface ICharactersInfoWindow
    {
        void SetCharacterImage(Sprite sprite);
        void SetCharacterPhotosImage(Sprite sprite);

        void SetCharacterNameKey(string key);
        void SetCharacterDescriptionKey(string key);
    }
}
