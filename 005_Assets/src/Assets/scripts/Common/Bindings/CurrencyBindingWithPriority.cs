/*
 * Bundles a currency group, item type, integer priority and tag into one value fixed at
 * construction; each field is only read back through its getter, so an instance can be passed
 * around without being changed.
 */
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Bindings
{
	public class CurrencyBindingWithPriority
	{
		public CurrencyBindingWithPriority(CurrencyGroups group, CurrencyItemType itemType, int priority, Tag tag)
		{
			_group = group;
			_itemType = itemType;
			_priority = priority;
			_tag = tag;
		}
		
		/// <summary>
		/// Falls back to Tag.EmptyTag when no tag is given.
		/// </summary>
		public CurrencyBindingWithPriority(CurrencyGroups group, CurrencyItemType itemType, int priority)
			: this(group, itemType, priority, Tag.EmptyTag)
		{
		}
    
		public CurrencyGroups Group
		{
			get { return _group; }
		}

		public CurrencyItemType ItemType
		{
			get { return _itemType; }
		}

		public int Priority
		{
			get { return _priority; }
		}

		public Tag Tag
		{
			get { return _tag; }
		}

		private CurrencyGroups _group;
		private CurrencyItemType _itemType;
		private int _priority;
		private readonly Tag _tag;
	}
}
