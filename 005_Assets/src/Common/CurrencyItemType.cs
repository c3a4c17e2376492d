/*
 * Names a currency kind by a single string, and that string alone decides equality, hashing,
 * ToString and the implicit string conversion. The string is kept non-null: the constructors and
 * Unity's after-deserialize callback turn null into the empty string, which makes such an instance
 * equal to Unknown. Static instances supply the known kinds. The repository format stores only the
 * string, under key "t", so any two instances built from the same string are interchangeable.
 */
using System;
using Assets.scripts.Common;
using Match3Museum;
using UnityEngine;

namespace Common
{
	[Serializable]
	public class CurrencyItemType : ISerializableToRepository, ISerializationCallbackReceiver
	{
        /// <summary>
        /// _type has no initializer and is still null here, so the check turns it into the empty
        /// string, giving the same value as Unknown.
        /// </summary>
        public CurrencyItemType()
        {
            ValidateTypeIsNotNull();
        }

        /// <summary>
        /// Passing null gives the Unknown kind, so new CurrencyItemType(null) == Unknown is true.
        /// </summary>
        public CurrencyItemType(string type)
        {
            _type = type;
            ValidateTypeIsNotNull();
        }

        public string Type
        {
            get { return _type; }
        }

        private void ValidateTypeIsNotNull()
        {
            if (_type == null)
            {
                _type = string.Empty;
            }
        }

        /// <summary>
        /// Uses C# string equality, which is ordinal and case-sensitive, so "Coins" and "coins" are
        /// different kinds. Two separate instances built from "Coins" compare equal even though
        /// they are different objects.
        /// </summary>
        public static bool operator ==(CurrencyItemType obj1, CurrencyItemType obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (ReferenceEquals(obj1, null))
            {
                return false;
            }

            if (ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Type == obj2.Type;
        }
        
        public static bool operator !=(CurrencyItemType obj1, CurrencyItemType obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// Matches operator == except that a null argument always gives false, which keeps it safe
        /// to call through the object overload.
        /// </summary>
        public bool Equals(CurrencyItemType other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Type == other.Type;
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
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((CurrencyItemType)obj);
        }

        /// <summary>
        /// Relies on Type never being null. It stays consistent with Equals because both look only
        /// at the string.
        /// </summary>
        public override int GetHashCode()
        {
            return Type.GetHashCode();
        }

        /// <summary>
        /// Lets an instance be passed wherever a string is expected; a null instance throws here
        /// instead of converting to null.
        /// </summary>
        public static implicit operator string(CurrencyItemType currency)
        {
            return currency.Type;
        }

        public override string ToString()
        {
            return Type;
        }

        public static readonly CurrencyItemType Unknown = new CurrencyItemType(string.Empty);
        public static readonly CurrencyItemType Stars = new CurrencyItemType("Stars");
        public static readonly CurrencyItemType Coins = new CurrencyItemType("Coins");
        public static readonly CurrencyItemType Lives = new CurrencyItemType("Lives");
		public static readonly CurrencyItemType UnlimitedLivesSeconds = new CurrencyItemType("UnlimitedLivesSeconds");
        public static readonly CurrencyItemType UnlimitedGalleryLivesSeconds = new CurrencyItemType("GalleryUnlimitedLivesSeconds");
        public static readonly CurrencyItemType Snowflakes = new CurrencyItemType("Snowflakes");
        public static readonly CurrencyItemType Hearts = new CurrencyItemType("Hearts");
        /// <summary>
        /// Equality and saved data use these strings, not the field names. Some strings differ from
        /// their field names, as here ("DinoCurrency") and for UnlimitedGalleryLivesSeconds.
        /// Editing a string therefore makes values stored with the old string stop matching this
        /// kind.
        /// </summary>
        public static readonly CurrencyItemType DinoEggs = new CurrencyItemType("DinoCurrency");
        public static readonly CurrencyItemType Bats = new CurrencyItemType("Bats");
        public static readonly CurrencyItemType Snowflakes2019 = new CurrencyItemType("Snowflakes2019");
        public static readonly CurrencyItemType GalleryLives = new CurrencyItemType("GalleryLives");
        public static readonly CurrencyItemType Dye = new CurrencyItemType("Dye");
        public static readonly CurrencyItemType Hearts2019 = new CurrencyItemType("Hearts2019");
        public static readonly CurrencyItemType GalleryM3ChestWood = new CurrencyItemType("GalleryM3ChestWood");
        public static readonly CurrencyItemType GalleryM3ChestBronze = new CurrencyItemType("GalleryM3ChestBronze");
        public static readonly CurrencyItemType GalleryM3ChestGold = new CurrencyItemType("GalleryM3ChestGold");
        public static readonly CurrencyItemType Bombs = new CurrencyItemType("Bombs");
        public static readonly CurrencyItemType Lightnings = new CurrencyItemType("Lightnings");
        public static readonly CurrencyItemType DoubleLightnings = new CurrencyItemType("DoubleLightnings");
        public static readonly CurrencyItemType BombsAndLightnings = new CurrencyItemType("BombsAndLightnings");
        public static readonly CurrencyItemType Shovels = new CurrencyItemType("Shovels");
        public static readonly CurrencyItemType Moves = new CurrencyItemType("Moves");
        public static readonly CurrencyItemType Doubloons = new CurrencyItemType("Doubloons");
        public static readonly CurrencyItemType GalleryLevelPassPoints = new CurrencyItemType("GalleryLevelPassPoints");
        public static readonly CurrencyItemType GalleryPicture = new CurrencyItemType("GalleryPicture");

		[SerializeField] private string _type;
        
        public void Serialize(IDataRepository rep)
        {
            rep.Put("t", _type);
        }

        /// <summary>
        /// Reads with an empty-string default, so a repository missing "t" yields the Unknown kind;
        /// always returns true.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            _type = dic.Get("t", string.Empty);
            return true;
        }

		/// <summary>
		/// Empty because the string field needs no preparation before Unity writes it out.
		/// </summary>
		public void OnBeforeSerialize()
		{

		}

		/// <summary>
		/// Reapplies the null-to-empty rule once Unity has filled _type, so deserialized instances
		/// keep the same non-null guarantee as constructed ones.
		/// </summary>
		public void OnAfterDeserialize()
		{
			ValidateTypeIsNotNull();
		}
    }
}
