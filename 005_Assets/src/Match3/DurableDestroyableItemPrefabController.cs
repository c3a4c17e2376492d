/*
 * Toggles a serialized list of objects so that only the one matching the current HP is active.
 */
using System.Collections.Generic;
using UnityEngine.Assertions;

namespace Match3
{
    using UnityEngine;

    public class DurableDestroyableItemPrefabController : DestroyableItemPrefabController
    {
        [SerializeField] private List<GameObject> _gameObjectsByHp;

        public override void SetHp(int curHp, int maxHp)
        {
            for (var i = 0; i < _gameObjectsByHp.Count; i++)
            {
                if (_gameObjectsByHp[i] != null)
                {
                    // With curHp 2 only entry 2 shows; an out-of-range HP hides every entry.
                    _gameObjectsByHp[i].SetActive(i == curHp);
                }
            }
        }
    }
}
