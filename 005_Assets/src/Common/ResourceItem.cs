using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// An item of the resources config: a bundle (a folder under Resources) with the rules that
    /// make it needed, or a data file in the persistent data folder.
    /// </summary>
    [Serializable]
    public class ResourceItem : IResourceItemDynamic
    {
        [Serializable]
        public class RuleData
        {
            public LoadResourceRuleTypes Type;
            public string[] Parameters;
        }

        [SerializeField] private string _key;
        [SerializeField] private string _destination;
        [SerializeField] private List<RuleData> _rules = new List<RuleData>();

        private List<BaseLoadResourceRule> _loadRules;

        public string Key
        {
            get { return _key; }
        }

        public List<BaseLoadResourceRule> Rules
        {
            get { return _loadRules ?? (_loadRules = _rules.Select(r => BaseLoadResourceRule.Create(r.Type, r.Parameters)).ToList()); }
        }

        public string GetPathByDestination()
        {
            return "file://" + Path.Combine(Application.persistentDataPath, _destination);
        }
    }
}
