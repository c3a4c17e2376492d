/*
 * Holds one entry for the new-item notifications, a type plus a string id, which is written to and
 * read from a data repository and compared by value. Serialize stores the type under "t" as its
 * enum name and the id under "id", and DeSerialize reads the same keys back. Equality, hashing and
 * both operators all use the pair, so instances work as set or dictionary keys.
 */
using System;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.NewItemsNotifications
{
    [Serializable]
    public class NewItemData : ISerializableToRepository, IEquatable<NewItemData>
    {
        [SerializeField]
        private NewItemTypes _type;

        [SerializeField]
        private string _id;

        /// <summary>
        /// Leaves the type at its zero value and the id null until DeSerialize fills them.
        /// </summary>
        public NewItemData()
        {
        }

        public NewItemData(NewItemTypes type, string id)
        {
            _type = type;
            _id = id;
        }

        /// <summary>
        /// Тип объекта, который отображается как новый.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public NewItemTypes Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Уникальный идентификатор объекта. По значению Id, объект ассоциируется с определенным типом
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id
        {
            get { return _id; }
        }

        public void Serialize(IDataRepository repo)
        {
            repo.Put("t", _type.ToString());
            repo.Put("id", _id);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Unknown is passed as the fallback type and the current _id as the fallback id, so a
            // fresh instance keeps a null id if none is stored.
            _type = dic.GetEnum("t", NewItemTypes.Unknown);
            _id = dic.Get("id", _id);

            // Always reports success, so callers cannot tell from the result whether either key
            // was present.
            return true;
        }

        public bool Equals(NewItemData other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Both fields must match; string.Equals compares ordinally and treats two null ids as
            // equal.
            return _type == other._type && string.Equals(_id, other._id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance, even with matching fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((NewItemData)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes both fields so equal pairs hash alike; for example, a type whose value is
                // 2 with a null id gives 2 * 397 = 794. Unchecked lets the product wrap instead of
                // throwing.
                return ((int)_type * 397) ^ (_id == null ? 0 : _id.GetHashCode());
            }
        }

        public static bool operator ==(NewItemData left, NewItemData right)
        {
            // Resolves to the static object.Equals, which returns true for two nulls, false when
            // only one is null, and otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(NewItemData left, NewItemData right)
        {
            return !Equals(left, right);
        }
    }
}
