/*
 * Generic object pool manager that builds one pool per enum value with config data, pre-fills it
 * with inactive clones, and hands them out and takes them back by type. Each type's prefab is
 * loaded once through the resources manager and cached, so later clones reuse it. The constructor
 * runs Initialize at once, so the config must already answer GetData. GetItem activates an item,
 * ReturnItem deactivates it, and Free releases every pool and clears both dictionaries.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;


namespace Common
{
    public class PoolPhrasesManager<PoolType, PoolData, MonoComponent> : IPoolGameObjectsManager<PoolType, PoolData, MonoComponent>
        where PoolType : struct
        where PoolData : IPoolData
        where MonoComponent : IItemComponent
    {
        #region Readonly & Static Fields
        private readonly IPoolConfig<PoolType, PoolData> _config;

        private readonly IResourcesManager _resourcesManager;

        private readonly Transform _parent;

        /// <summary>
        /// Loaded prefab per pool type, filled lazily by GetInstance and reused for every later
        /// clone of that type.
        /// </summary>
        private readonly Dictionary<PoolType, GameObject> _cache = new Dictionary<PoolType, GameObject>();

        private readonly Dictionary<PoolType, IPoolItems<MonoComponent>> _pools = new Dictionary<PoolType, IPoolItems<MonoComponent>>();
        #endregion Fields


        public PoolPhrasesManager(IPoolConfig<PoolType, PoolData> config, IResourcesManager resourcesManager, Transform parent)
        {
            _config = config;
            _resourcesManager = resourcesManager;
            _parent = parent;

            Initialize();
        }


        #region Methods:Public
        /// <summary>Иниицализирует пулы.</summary>
        public void Initialize()
        {
            var cols = Enum.GetValues(typeof(PoolType));
            // Starts at index 1 to skip the first enum value; for TypeOfPhrase that is Undefined,
            // so only Standart can get a pool.
            for (int i = 1; i < cols.Length; i++)
            {
                var logic = (PoolType)cols.GetValue(i);
                var data = _config.GetData(logic);
                if (data != null)
                {
                    // GetInstance and FreeItems are handed to the pool as delegates.
                    _pools[logic] = new PoolItems<MonoComponent, PoolType>(logic, GetInstance, FreeItems);
                    var initialCount = data.GetInitialCount();

                    Debug.Log("Count = " + initialCount);
                    // Pre-warms the pool: with an initial count of 3, three clones are created and
                    // returned straight into it.
                    for (var j = 0; j < initialCount; j++)
                        InitCache(logic);
                }
            }
        }

        /// <summary>Освобождает ресурсы.</summary>
        public void Free()
        {
            foreach (var pool in _pools)
                pool.Value.Free();   
            _cache.Clear();
            _pools.Clear();           
        }

        /// <summary>Получить элемент.</summary>
        /// <param name="type">Тип эффекта.</param>
        public MonoComponent GetItem(PoolType type)
        {
            // A type with no config data has no pool, so the caller gets default(MonoComponent)
            // and an error log instead of an exception.
            if (!_pools.ContainsKey(type))
            {
                Debug.LogError("!_pools.ContainsKey( type ) : create gameobjects! " + type);
                return default(MonoComponent);
            }

            var effect = _pools[type].GetItem();

            if (effect == null)
            {
                Debug.LogError("effect == null" + type);
            }


            effect.GameObject.SetActive(true);
            return effect;
        }

        /// <summary>Вернуть элемент.</summary>
        /// <param name="poolType">Тип пула.</param>
        /// <param name="component">Возвращаемый элемент.</param>
        public void ReturnItem(PoolType poolType, MonoComponent component)
        {
            // Null components are ignored; an unknown pool type throws before the object is
            // deactivated.
            if (component != null)
            {
                if (_pools.ContainsKey(poolType))
                {
                    _pools[poolType].ReturnItem(component);
                }
                else
                {
                    throw new UnityException("Key not found " + poolType);
                }

                component.GameObject.SetActive(false);
            }
        }
        #endregion


        #region Methods:Private
        /// <summary>Инициализирует кеш.</summary>
        /// <param name="poolType">Тип пула.</param>
        private void InitCache(PoolType poolType)
        {
            var effect = GetInstance(poolType);
            // Returned without ever being handed out, so it waits in the pool; it is already
            // inactive because clones copy the deactivated prefab.
            _pools[poolType].ReturnItem(effect);
        }

        /// <summary>Освобождает элементы.</summary>
        /// <param name="array">Массив элементов.</param>
        private void FreeItems(MonoComponent[] array)
        {
            // Skips null entries and destroys the GameObject of each remaining item.
            for (var i = 0; i < array.Length; i++)
            {
                var effect = array[i];
                if (effect != null)
                {
                    Utils.Destroy(effect.GameObject);
                }
            }
        }
        
        /// <summary>Получает экземпляр.</summary>
        /// <param name="effect">Тип эффекта.</param>
        private MonoComponent GetInstance(PoolType effect)
        {
            GameObject resource = null;

            // The prefab is loaded only on the first request for a type; a failed load returns
            // default and is not cached, so the next call tries again.
            if (_cache.ContainsKey(effect))
            {
                resource = _cache[effect];
            }
            else
            {
                var resource_path = _config.GetName(effect);
                resource = _resourcesManager.LoadResource<GameObject>(resource_path);
                if (resource == null)
                    return default(MonoComponent);

                var logic = resource.GetComponent<MonoComponent>();
                if (logic == null)
                {
                    Debug.LogError("effect = " + effect + " " + resource_path);
                }
                // Deactivating the cached prefab makes every clone start inactive until GetItem
                // activates it.
                resource.SetActive(false);
                _cache[effect] = resource;
            }

            var gobj_inst = UnityEngine.Object.Instantiate(resource);

            // Parents the clone under the manager's transform, resets its local scale to one and
            // places it at the world origin.
            gobj_inst.transform.SetParent(_parent);
            gobj_inst.transform.localScale = Vector3.one;
            gobj_inst.transform.position = Vector3.zero;

            return gobj_inst.GetComponent<MonoComponent>();
        }
        #endregion Methods:Private
    }
}
