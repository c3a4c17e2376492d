/*
 * Holds an amount of one currency kind as a value that Unity can serialize and that also saves to
 * and loads from an IDataRepository. Equality and hashing use both the kind and the amount. The
 * kind is compared through CurrencyItemType's string equality. Saving nests the kind's own
 * repository under "t", next to the amount under "count".
 */
using System;
using Assets.scripts.Common;
using Match3Museum;
using UnityEngine;
using UnityEngine.Serialization;

namespace Common
{
	[Serializable]
	public class CurrencyItem : ISerializableToRepository
	{
		private static CurrencyConfig _currencyConfig;

		[SerializeField]
		private CurrencyItemType _currencyType;

		/// <summary>
		/// The attribute makes Unity data stored under the field key _count still load into this
		/// field.
		/// </summary>
		[FormerlySerializedAs("_count")]
		[SerializeField]
		private int _amount;

		private bool _changed;

	    public CurrencyItem()
	    {
	    }

		/// <summary>
		/// Copies the kind reference and the amount, so both items share one CurrencyItemType
		/// instance; a null item throws.
		/// </summary>
		public CurrencyItem(CurrencyItem item)
		{
			_currencyType = item.CurrencyType;
			_amount = item.Amount;
		}

		public CurrencyItem(CurrencyItemType type, int amount)
		{
			_currencyType = type;
			_amount = amount;
		}

		public CurrencyItemType CurrencyType
		{
			get { return _currencyType; }
		}

		public int Amount
		{
			get
			{
				return _amount;
			}
			set { _amount = value; }
		}

        /// <summary>
        /// The reference check comes first, so null == null is true while null against an item is
        /// false. Otherwise, items with the same kind string and amount, such as Coins 5 and Coins
        /// 5, are equal.
        /// </summary>
        public static bool operator ==(CurrencyItem obj1, CurrencyItem obj2)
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

            return obj1.CurrencyType == obj2.CurrencyType &&
                   obj1.Amount == obj2.Amount;
        }

        public static bool operator !=(CurrencyItem obj1, CurrencyItem obj2)
        {
            return !(obj1 == obj2);
        }

        protected bool Equals(CurrencyItem other)
        {
            return Equals(_currencyType, other._currencyType) && _amount == other._amount;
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
            return Equals((CurrencyItem) obj);
        }

        /// <summary>
        /// Amount is part of the hash, so changing it on an item held in a hash set or used as a
        /// dictionary key leaves the item in the wrong bucket. unchecked lets the multiply by 397
        /// wrap instead of throwing, and a null kind counts as 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((_currencyType != null ? _currencyType.GetHashCode() : 0) * 397) ^ _amount;
            }
        }
                
        public void Serialize(IDataRepository rep)
        {
            DataRepository dType = new DataRepository();
            _currencyType.Serialize(dType);
            rep.Put("t", (IDataRepository)dType);

            rep.Put("count", _amount);
        }
        
        /// <summary>
        /// Always replaces the kind with a fresh instance filled from the nested repository under
        /// "t". It then reads "count", defaulting to 0 when absent, and returns true in every case.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            _currencyType = new CurrencyItemType();
            _currencyType.DeSerialize(dic.GetNestedRepository("t"));

            _amount = dic.Get("count", 0);
            return true;
        }

        public static CurrencyItem FromAnotherItem(CurrencyItem currencyItem)
        {
            return new CurrencyItem(currencyItem.CurrencyType, currencyItem.Amount);
        }
    }
}
