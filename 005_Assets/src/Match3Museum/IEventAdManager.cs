/*
 * Declares a tagged ad source that is configured from a dictionary. It offers an availability
 * check, ShowAd, an AdStateChanged event with a bool, and an Amount with its currency type and
 * name, and IsActive can be written.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public interface IEventAdManager
    {
        Tag Tag { get; }
        event EventHandler<EventArgsGeneric<bool>> AdStateChanged;

        bool IsAdAvailable();

        void ShowAd();

        void InitializeFromConfig(Dictionary<string, object> dic);

        bool IsNull();

        int Amount();

        CurrencyItemType CurrencyType { get; }
        string CurrencyName { get; }

        bool IsActive { get; set; }
    }
}
