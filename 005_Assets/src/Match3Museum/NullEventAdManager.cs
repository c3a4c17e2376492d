/*
 * Null-object ad manager returned when no real one is active: it has the empty tag, never has an
 * ad available, reports IsNull as true, and its show and config calls do nothing. A single shared
 * instance is exposed as NullAdManager.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class NullEventAdManager : IEventAdManager
    {
        public static readonly NullEventAdManager NullAdManager = new NullEventAdManager();

        /// <summary>
        /// Never raised by this class.
        /// </summary>
        public event EventHandler<EventArgsGeneric<bool>> AdStateChanged;

        public Tag Tag
        {
            get { return Common.Tag.EmptyTag; }
        }

        public bool IsAdAvailable()
        {
            return false;
        }

        public void ShowAd()
        {
        }

        public void InitializeFromConfig(System.Collections.Generic.Dictionary<string, object> dic)
        {
        }

        public bool IsNull()
        {
            return true;
        }

        public int Amount()
        {
            return 0;
        }

        /// <summary>
        /// Never set, so it keeps the enum's default value.
        /// </summary>
        public CurrencyItemType CurrencyType { get; private set; }

        public string CurrencyName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Stores the value only; nothing in this class reacts to it.
        /// </summary>
        public bool IsActive { get; set; }
    }
}
