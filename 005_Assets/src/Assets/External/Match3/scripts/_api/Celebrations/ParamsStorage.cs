/*
 * Keeps per-tag parameter repositories in two layers: values received through
 * UpdateParamsFromServer, and local overrides that shadow them. Lookups check the override layer
 * first and fall back to the general layer, so removing an override exposes the server value
 * again. Serialize writes only the override layer and DeSerialize restores only that layer, so
 * general params stay in memory only.
 */
using Common;
using Match3Museum;
using Assets.scripts.Common;
using System.Collections.Generic;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public class ParamsStorage : IParamsStorage, ISerializableToRepository
    {
        private Dictionary<Tag, IDataRepository> _generalParams = new Dictionary<Tag, IDataRepository>();
        private Dictionary<Tag, IDataRepository> _overridenParams = new Dictionary<Tag, IDataRepository>();

        public ParamsStorage()
        {
        }

        public void UpdateParamsFromServer(Tag tag, IDataRepository prms)
        {
            _generalParams[tag] = prms;
        }

        public void SetParamsOverride(Tag tag, IDataRepository prms)
        {
            _overridenParams[tag] = prms;
        }

        public void RemoveParamsOverride(Tag tag)
        {
            _overridenParams.Remove(tag);
        }

        public bool HasParams(Tag tag)
        {
            return _overridenParams.ContainsKey(tag) || _generalParams.ContainsKey(tag);
        }

        /// <summary>
        /// Example: with a server entry and an override for the same tag, the override is returned;
        /// with neither, null is returned.
        /// </summary>
        public IDataRepository GetParams(Tag tag)
        {
            if (_overridenParams.ContainsKey(tag))
                return _overridenParams[tag];
            else if (_generalParams.ContainsKey(tag))
                return _generalParams[tag];

            return null;
        }

        public void Serialize(IDataRepository dic)
        {
            IDataRepository repo = new DataRepository();
            foreach (var item in _overridenParams)
            {
                repo.Put(item.Key.ToString(), item.Value);
            }
            dic.Put("overriden_params", repo);
        }

        /// <summary>
        /// Existing overrides are cleared even when the key is absent, and general params are left
        /// as they are; the method returns true in every case.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            _overridenParams.Clear();
            if (dic.HasKey("overriden_params"))
            {
                IDataRepository repo = dic.GetNestedRepository("overriden_params");
                foreach (var key in repo.Keys)
                {
                    // The tag is rebuilt from the string that Serialize wrote through
                    // Tag.ToString().
                    Tag tag = new Tag(key);
                    _overridenParams[tag] = repo.GetNestedRepository(key);
                }
            }
            return true;
        }
    }
}
