/*
 * Keeps interactive restorations, found by Tag or by interactive object name. Each can be
 * activated or deactivated apart from being added or removed. It also reports the current
 * restoration and whether any is in progress, and exposes CounterChanged with a celebration type
 * and an int.
 */
using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.RestorableInteractives;

namespace Common.RestorableInteractives
{
    public interface IRestorationsAggregator
    {
        event EventHandler<EventArgsGeneric<CelebrationTypeInfo, int>> CounterChanged;
        
        void AddInteractiveRestoration(InteractiveRestoration restoration);

        void RemoveInteractiveRestoration(Tag tag);
        
        void ActivateInteractiveRestoration(Tag tag);

        void DeactivateInteractiveRestoration(Tag tag);

        InteractiveRestoration GetCurrentRestoration();

        InteractiveRestoration GetRestorationByTag(Tag tag);

        InteractiveRestoration GetRestorationByInteractive(InteractiveObjectsNames interactive);

        InteractiveRestoration[] GetAllRestorations();

        bool IsAnyRestorationInProgress { get; }

        /// <summary>
        /// Reads the active state set by ActivateInteractiveRestoration and
        /// DeactivateInteractiveRestoration for a tag.
        /// </summary>
        bool IsRestorationActive(Tag tag);
    }
}
