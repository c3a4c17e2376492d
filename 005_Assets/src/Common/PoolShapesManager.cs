/*
 * Manages pools of instantiated prefabs keyed by the names of the PoolType enum values, and sets
 * them up when the game start event fires. Initialize builds one PoolItems for each configured
 * enum value and gives it GetInstance as the factory and FreeItems as the destroyer. It then
 * pre-fills each pool to the configured initial count. GetInstance loads each prefab once through
 * the resources manager, caches it, and clones it under _parent. GetItem activates an instance and
 * ReturnItem deactivates it. Free releases every pool and clears both dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class PoolShapesManager<PoolType, PoolData, MonoComponent> : IPoolGameObjectsManager<PoolType, PoolData, MonoComponent>
        where PoolType : struct
        where PoolData : IPoolData
        where MonoComponent : IItemComponent
    {
        private readonly IPoolConfig<PoolType, PoolData> _config;

        /// <summary>
        /// Maps a pool key to its loaded prefab, so each prefab is loaded from resources at most
        /// once until Free runs.
        /// </summary>
        private readonly Dictionary<string, GameObject> _cache = new Dictionary<string, GameObject>();
        private readonly Dictionary<string, IPoolItems<MonoComponent>> _pools = new Dictionary<string, IPoolItems<MonoComponent>>();
        private readonly IResourcesManager _resourcesManager;
        private readonly Transform _parent;

        public PoolShapesManager(IPoolConfig<PoolType, PoolData> config, IResourcesManager resourcesManager,
            Transform parent, IStartGame startGame)
        {
            _config = config;
            _resourcesManager = resourcesManager;
            _parent = parent;

            startGame.StartEvent += OnStartEvent;
        }

        public void Initialize()
        {
            Array values = Enum.GetValues(typeof(PoolType));
            // Index 0 of the array from Enum.GetValues is skipped, so that enum value never gets a
            // pool.
            for (int i = 1; i < values.Length; i++)
            {
                PoolType type = (PoolType) values.GetValue(i);
                var poolData = _config.GetData(type);

                // Types with no config entry get no pool; GetItem for them logs an error and
                // returns default.
                if (poolData != null)
                {
                    // Pools are keyed by the enum name string, so the string overloads must use
                    // the same names; the config's GetName maps those names to resource names.
                    _pools[type.ToString()] = new PoolItems<MonoComponent>(type.ToString(), GetInstance, FreeItems);

                    int initialCount = poolData.GetInitialCount();
                    for (int j = 0; j < initialCount; j++)
                    {
                        // Each call puts one freshly made instance into the pool, so an
                        // initialCount of 3 leaves three inactive instances ready.
                        InitCache(type.ToString());
                    }
                }
            }
        }


        public void Free()
        {
            foreach (KeyValuePair<string, IPoolItems<MonoComponent>> kvp in _pools)
            {
                kvp.Value.Free();
            }

            // Clearing the prefab cache means a later Initialize loads the prefabs again.
            _cache.Clear();
            _pools.Clear();
        }


        public MonoComponent GetItem(PoolType type)
        {
            return GetItem(type.ToString());
        }

        public MonoComponent GetItem(string type)
        {
            // An unknown key logs and returns default instead of throwing, unlike ReturnItem.
            if (_pools.ContainsKey(type) == false)
            {
                Debug.LogError("!_pools.ContainsKey( type ) : create gameobjects! " + type);
                return default(MonoComponent);
            }

            MonoComponent item = _pools[type].GetItem();
            if (item == null)
            {
                Debug.LogError("effect == null" + type);
            }

            item.GameObject.SetActive(true);
            return item;
        }

        public void ReturnItem(PoolType type, MonoComponent component)
        {
            ReturnItem(type.ToString(), component);
        }

        public void ReturnItem(string poolType, MonoComponent component)
        {
            // A null component is ignored without error.
            if (component != null)
            {
                if (_pools.ContainsKey(poolType))
                {
                    _pools[poolType].ReturnItem(component);
                }
                else
                {
                    // For an unknown key this throws before deactivation, so the component stays
                    // active.
                    throw new UnityException("Key not found " + poolType);
                }

                component.GameObject.SetActive(false);
            }
        }

        private void OnStartEvent(object sender, EventArgs e)
        {
            Initialize();
        }

        private void InitCache(string poolType)
        {
            // Assumes the pool for this key already exists, which Initialize guarantees by
            // creating it just before.
            _pools[poolType].ReturnItem(GetInstance(poolType));
        }

        private void FreeItems(MonoComponent[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    Utils.Destroy(array[i].GameObject);
                }
            }
        }

        private MonoComponent GetInstance(string effect)
        {
            GameObject prefab = null;
            if (_cache.ContainsKey(effect))
            {
                prefab = _cache[effect];
            }
            else
            {
                string name = _config.GetName(effect);
                prefab = _resourcesManager.LoadResource<GameObject>(name);

                // A failed load returns default and caches nothing, so the next request tries to
                // load again.
                if (prefab == null)
                    return default(MonoComponent);

                MonoComponent component = prefab.GetComponent<MonoComponent>();
                if (component == null)
                {
                    Debug.LogError("effect = " + effect + " " + name);
                }

                // The cached prefab is deactivated, so clones start inactive until GetItem
                // activates them.
                prefab.SetActive(false);
                _cache[effect] = prefab;
            }

            GameObject gameEffectObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            gameEffectObject.transform.SetParent(_parent);
            gameEffectObject.transform.localScale = Vector3.one;
            // This sets the world position, not the local one, so clones start at the world origin
            // whatever _parent's position is.
            gameEffectObject.transform.position = Vector3.zero;
            return gameEffectObject.GetComponent<MonoComponent>();
        }
    }
}
