/*
 * Declares a key-value store of typed values under string keys that can be reset, listed, queried,
 * pruned, and swapped wholesale as a raw Dictionary of string to object. Values go in through Put
 * overloads and come back through Get overloads. Enums can be written as strings or as ints, and
 * nested stores and ISerializableToRepository objects can be stored as entries.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common;
using UnityEngine;

namespace Match3Museum
{
    public interface IDataRepository
    {
        void Reset();

        Dictionary<string, object> GetRawDictionary();
        
        void SetRawDictionary(Dictionary<string, object> dictionary);
        
        IEnumerable<string> Keys { get; }

        bool HasKey(string key);
        
        void Remove(string key);
        
        #region Get

        /// <summary>
        /// Each typed Get takes a default of the same type, and the static type of that argument
        /// picks the overload. Get(k, 5) binds to int, Get(k, 5f) to float and Get(k, 5L) to long.
        /// A bare null default matches several reference-type overloads and does not compile.
        /// </summary>
        float Get(string key, float defaultValue);
        int Get(string key, int defaultValue);
        long Get(string key, long defaultValue);
        string Get(string key, string defaultValue);
        bool Get(string key, bool defaultValue);
        DateTime Get(string key, DateTime defaultValue);
        /// <summary>
        /// GetLocal has the same parameters as the DateTime Get, so only its name selects it.
        /// </summary>
        DateTime GetLocal(string key, DateTime defaultValue);
        Vector2 Get(string key, Vector2 defaultValue);
        Vector2Int Get(string key, Vector2Int defaultValue);

        List<float> Get(string key, List<float> defaultValue);
        List<bool> Get(string key, List<bool> defaultValue);
        List<int> Get(string key, List<int> defaultValue);
        List<string> Get(string key, List<string> defaultValue);
        List<object> Get(string key, List<object> defaultValue);
        List<Vector2> Get(string key, List<Vector2> defaultValue);
        List<Vector2Int> Get(string key, List<Vector2Int> defaultValue);

        /// <summary>
        /// T is unconstrained here and in the enum Put methods, so the compiler accepts any type
        /// argument, not only enums.
        /// </summary>
        T GetEnum<T>(string key, T defaultValue);

        T Get<T>(string key) where T : ISerializableToRepository, new();
        List<T> GetArray<T>(string key) where T : ISerializableToRepository, new();

        IDataRepository GetNestedRepository(string key);
        List<IDataRepository> GetNestedRepositories(string key);

        List<T> GetEnumArray<T>(string key);

        #endregion

        #region Put

        void Put(string key, int value);
        void Put(string key, float value);
        void Put(string key, long value);
        void Put(string key, DateTime value);
        void Put(string key, string value);
        void Put(string key, bool value);
        void Put(string key, Vector2 value);
        void Put(string key, Vector2Int value);
        void Put(string key, Dictionary<string, object> value);
        void Put(string key, ISerializableToRepository value);
        void Put<T>(string key, IEnumerable<T> value) where T : ISerializableToRepository;

        /// <summary>
        /// keyProvider derives the string key for each item in value.
        /// </summary>
        void PutAsDictionary<T>(string key, IEnumerable<T> value, Func<T, string> keyProvider)
            where T : ISerializableToRepository;

        void Put(string key, IEnumerable<float> value);
        void Put(string key, IEnumerable<int> value);
        void Put(string key, IEnumerable<string> value);
        void Put(string key, IEnumerable<object> value);
        void Put(string key, IEnumerable<Vector2> value);
        void Put(string key, IEnumerable<Vector2Int> value);

        void Put(string key, IDataRepository repository);
        void Put(string key, IEnumerable<IDataRepository> value);

        void PutEnumAsString<T>(string key, T value);

        void PutEnumAsInt<T>(string key, T value);

        void PutEnumArrayAsIntArray<T>(string key, IEnumerable<T> value);
        
        #endregion
    }
}
