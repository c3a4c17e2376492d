using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;

namespace Assets.scripts.Common.Bindings
{
    /// <summary>
    /// Group of currencies should be displayed on UI as bunch, for example "Energy"
    /// </summary>
    public enum CurrencyGroups
    {
        /// <summary>
        /// Unknown comes first, so it is the default value of the enum.
        /// </summary>
        Unknown,
        Energy,
        Narrative,
        Celebration,
    }

    public interface ICurrencyBindings
    {
        /// <summary>
        /// Raised when bindings are added or removed, so UI showing a group can read it again.
        /// </summary>
        event EventHandler BindingsChanged;

        /// <summary>
        /// Returns specific highest priority currency description for specified group
        /// </summary>
        CurrencyBindingWithPriority GetCurrencyDescriptionByGroup(CurrencyGroups group);

        /// <summary>
        /// Returns specific highest priority currency type for specified group
        /// </summary>
        CurrencyItemType GetCurrencyByGroup(CurrencyGroups group);

        /// <summary>
        /// Adds currency with specified priority to group
        /// </summary>
        CurrencyBindingWithPriority AddCurrencyToGroup(CurrencyGroups group, CurrencyItemType itemType, int priority);

        /// <summary>
        /// Adds a binding that was built already, instead of from group, type and priority.
        /// </summary>
        void AddCurrencyBinding(CurrencyBindingWithPriority binding);

        /// <summary>
        /// Removal goes by tag, so bindings meant to be removed later need a tag.
        /// </summary>
        void RemoveCurrencyBinding(Tag tag);
    }

    public interface ICelebrationCurrencyBindings
    {
        /// <summary>
        /// Maps a celebration type to the currency it uses.
        /// </summary>
        CurrencyItemType GetCurrencyByCelebrationTypeInfo(CelebrationTypeInfo celebrationTypeInfo);

        void AddCelebrationCurrency(CelebrationTypeInfo celebrationTypeInfo, CurrencyItemType itemType);
    }
}
