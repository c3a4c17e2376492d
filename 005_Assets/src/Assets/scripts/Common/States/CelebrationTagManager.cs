namespace Assets.scripts.Common.States
{
    using System.Collections.Generic;
    using Assets.External.Match3.scripts._impl.CelebrationsManager;
    using global::Common;
    using Match3;
    using UnityEngine;

    /// <summary>
    /// The <see cref="ICelebrationTagManager"/> realization. 
    /// </summary>
    public class CelebrationTagManager : ICelebrationTagManager
    {
        /// <summary>
        /// The dictionary that store a tags.
        /// </summary>
        private readonly Dictionary<CelebrationTypeInfo, Dictionary<TagNames, Tag>> _dictionary = new Dictionary<CelebrationTypeInfo, Dictionary<TagNames, Tag>>();

        /// <summary>
        /// Adds the tag.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <param name="names">The names.</param>
        /// <param name="id">The identifier.</param>
        public void AddTag(CelebrationTypeInfo celebrationTypeInfo, TagNames names, Tag id)
        {
            // The inner dictionary is created on first use, so AddTag never fails for a new
            // celebration.
            if (!this._dictionary.ContainsKey(celebrationTypeInfo))
            {
                this._dictionary[celebrationTypeInfo] = new Dictionary<TagNames, Tag>();
            }

            // Adding an existing name overwrites its tag instead of failing. The tag is stored as
            // a new Tag built from the string form of the one passed in.
            this._dictionary[celebrationTypeInfo][names] = new Tag((string)id);
        }

        /// <summary>
        /// Removes the tag.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <param name="name">The name.</param>
        public void RemoveTag(CelebrationTypeInfo celebrationTypeInfo, TagNames name)
        {
            if (!this._dictionary.ContainsKey(celebrationTypeInfo))
            {
                // Missing entries are logged and ignored. An emptied inner dictionary is kept, so
                // HasTag still returns false for that name.
                Debug.LogError($"CelebrationTagManager: not found tags for {celebrationTypeInfo}");
                return;
            }

            if (!this._dictionary[celebrationTypeInfo].ContainsKey(name))
            {
                Debug.LogError($"CelebrationTagManager: not found tag for {celebrationTypeInfo}, {name}");
                return;
            }

            this._dictionary[celebrationTypeInfo].Remove(name);
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <param name="names">The names.</param>
        /// <returns>
        /// The tag.
        /// </returns>
        public Tag GetTag(CelebrationTypeInfo celebrationTypeInfo, TagNames names)
        {
            if (this._dictionary.ContainsKey(celebrationTypeInfo))
            {
                if (this._dictionary[celebrationTypeInfo].ContainsKey(names))
                {
                    return this._dictionary[celebrationTypeInfo][names];
                }
            }

            // A missing celebration or name returns Tag.EmptyTag with an error log; call HasTag
            // first to avoid the log.
            Debug.LogError($"CelebrationTagManager: not found id by {celebrationTypeInfo}, {names}");
            return Tag.EmptyTag;
        }

        /// <summary>
        /// Determine whether has tag.
        /// </summary>
        /// <param name="celebrationTypeInfo">The celebration type info.</param>
        /// <param name="names">The names.</param>
        /// <returns>
        /// Has tag or not.
        /// </returns>
        public bool HasTag(CelebrationTypeInfo celebrationTypeInfo, TagNames names)
        {
            return this._dictionary.ContainsKey(celebrationTypeInfo) && this._dictionary[celebrationTypeInfo].ContainsKey(names);
        }
    }
}
