/*
 * A key-value store kept in four separate maps for string, int, float and bool, so one key can
 * hold a separate value of each type. Every Set and Clear raises Changed, and reads return the
 * given default when a key is absent. Serialize writes each map as a nested repository under its
 * own key. DeSerialize replaces all contents from those nested repositories and raises no Changed
 * event.
 */
namespace Assets.scripts.Common.States
{
    using System;
    using System.Collections.Generic;
    using Match3Museum;
    using UnityEngine;


    public class Context : IContext, ISerializableToRepository
    {
        public Context()
        {
        }

        public event EventHandler Changed;

        public void Serialize(IDataRepository dic)
        {
            // Each map is copied into its own nested repository so the four types stay apart in
            // the saved data.
            var intVariables = new DataRepository();
            foreach (var k in _intVariables)
            {
                intVariables.Put(k.Key, k.Value);
            }

            var floatVariables = new DataRepository();
            foreach (var k in _floatVariables)
            {
                floatVariables.Put(k.Key, k.Value);
            }

            var stringVariables = new DataRepository();
            foreach (var k in _stringVariables)
            {
                stringVariables.Put(k.Key, k.Value);
            }

            var boolVariables = new DataRepository();
            foreach (var k in _boolVariables)
            {
                boolVariables.Put(k.Key, k.Value);
            }


            dic.Put("int_vars", intVariables);
            dic.Put("float_vars", floatVariables);
            dic.Put("bool_vars", boolVariables);
            dic.Put("string_vars", stringVariables);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Clearing first stops keys that are missing from the saved data from surviving a
            // load.
            _intVariables.Clear();
            _floatVariables.Clear();
            _stringVariables.Clear();
            _boolVariables.Clear();

            var intVars = dic.GetNestedRepository("int_vars");
            var floatVars = dic.GetNestedRepository("float_vars");
            var stringVars = dic.GetNestedRepository("string_vars");
            var boolVars = dic.GetNestedRepository("bool_vars");

            foreach (var k in intVars.Keys)
            {
                _intVariables.Add(k, intVars.Get(k, 0));
            }

            foreach (var k in floatVars.Keys)
            {
                _floatVariables.Add(k, floatVars.Get(k, 0f));
            }

            foreach (var k in stringVars.Keys)
            {
                _stringVariables.Add(k, stringVars.Get(k, string.Empty));
            }

            foreach (var k in boolVars.Keys)
            {
                _boolVariables.Add(k, boolVars.Get(k, false));
            }

            // Always reports success.
            return true;
        }

        public void Clear()
        {
            Debug.Log("context - clear");
            _stringVariables.Clear();
            _floatVariables.Clear();
            _boolVariables.Clear();
            _intVariables.Clear();


            // Changed is raised once, after all four maps are empty.
            OnChanged();
        }

        public void Set(string key, string value)
        {
            // Setting overwrites any earlier value, and Changed fires even when the value does not
            // change.
            _stringVariables[key] = value;
            OnChanged();
        }

        public void Set(string key, int value)
        {
            _intVariables[key] = value;
            OnChanged();
        }

        public void Set(string key, float value)
        {
            _floatVariables[key] = value;
            OnChanged();
        }

        public void Set(string key, bool value)
        {
            Debug.Log("context - set flag");
            _boolVariables[key] = value;
            OnChanged();
        }

        /// <summary>
        /// The type of the default picks the map: Get("k", 0) reads ints and Get("k", 0f) reads
        /// floats. A key stored as an int is not visible through the float read.
        /// </summary>
        public string Get(string key, string defaultValue)
        {
            if (!_stringVariables.ContainsKey(key))
            {
                return defaultValue;
            }

            return _stringVariables[key];
        }

        public int Get(string key, int defaultValue)
        {
            if (!_intVariables.ContainsKey(key))
            {
                return defaultValue;
            }

            return _intVariables[key];
        }

        public float Get(string key, float defaultValue)
        {
            if (!_floatVariables.ContainsKey(key))
            {
                return defaultValue;
            }

            return _floatVariables[key];
        }


        public bool Get(string key, bool defaultValue)
        {
            if (!_boolVariables.ContainsKey(key))
            {
                return defaultValue;
            }

            return _boolVariables[key];
        }

        protected virtual void OnChanged()
        {
            var handler = Changed;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each value type has its own map, one per Set/Get overload pair.
        /// </summary>
        private readonly Dictionary<string, string> _stringVariables = new Dictionary<string, string>();
        private readonly Dictionary<string, int> _intVariables = new Dictionary<string, int>();
        private readonly Dictionary<string, float> _floatVariables = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> _boolVariables = new Dictionary<string, bool>();
    }
}
