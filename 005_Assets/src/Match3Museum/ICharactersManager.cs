using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The characters of the maps: the save keeps them per map, and the loaded map's ones stand on
    /// it.
    /// </summary>
    public interface ICharactersManager
    {
        IEntityController GetCharacterByName(string characterName);

        IIdleActionsController GetIdleController(string characterName);

        void Remove(int id);

        void RemoveAll();

        void AddInSave(MapNames map, string prefabName, string characterName, CharacterDirection direction,
            Vector3 position, string idleStateKey, float scale, float speed);

        void RemoveFromSave(MapNames map, string characterName);
    }
}
