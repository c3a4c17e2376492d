/*
 * Contract for a celebration with a context, type, subtype and event id that moves through
 * CelebrationStates; SetState changes the state and StateChanged carries it in EventArgsGeneric.
 */
using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common;
using Assets.scripts.Common.States;
using Common;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public interface IImprovedCelebration
    {
        event EventHandler<EventArgsGeneric<CelebrationStates>> StateChanged;

        IContext Context { get; }
        /// <summary>
        /// CelebrationTypeInfo is the only settable property here.
        /// </summary>
        CelebrationTypeInfo CelebrationTypeInfo { set; get; }

        CelebrationType Type { get; }
        string SubType { get; }
        string EventId { get; }

        CelebrationStates CurrentState { get; }

        void SetState(CelebrationStates state);
        void RestoreSavedState();

        void Initialize();

        void Dispose();
    }
}
