/*
 * Carries a source label plus two string-keyed dictionaries describing a currency change. The
 * copying constructor fills fresh dictionaries, so later edits to the caller's dictionaries do not
 * reach this object. The MetaData and Data getters hand out the live dictionaries, so callers can
 * fill them in place.
 */
using System.Collections.Generic;
using Match3Museum;

namespace Common
{
    public class CurrencyDiffMetaData
    {
        private string _source;
        private Dictionary<string, object> _metaData;
        private Dictionary<string, object> _data;

        public CurrencyDiffMetaData(string source)
        {
            _source = source;
            _metaData = new Dictionary<string, object>();
            _data = new Dictionary<string, object>();
        }

        /// <summary>
        /// Both dictionaries must be non-null, since a foreach over null throws.
        /// </summary>
        public CurrencyDiffMetaData(string source, Dictionary<string, object> metaData, 
            Dictionary<string, object> data)
        {
            _source = source;
            _metaData = new Dictionary<string, object>();
            foreach (var metaElement in metaData)
            {
                _metaData.Add(metaElement.Key, metaElement.Value);
            }
            _data = new Dictionary<string, object>();
            foreach (var metaElement in data)
            {
                _data.Add(metaElement.Key, metaElement.Value);
            }
        }

        /// <summary>
        /// Builds a new instance on every access, so one caller's additions never show up in
        /// another caller's default.
        /// </summary>
        public static CurrencyDiffMetaData Default
        {
            get { return new CurrencyDiffMetaData("game_flow"); }
        }

        public string Source
        {
            get { return _source; }
            private set { _source = value; }
        }

        public Dictionary<string, object> MetaData
        {
            get { return _metaData; }
        }

        public Dictionary<string, object> Data
        {
            get { return _data; }
        }
    }
}
