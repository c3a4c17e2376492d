/*
 * Declares a tutorial that raises BeforeStart and Done events and can be started, stopped, stepped
 * and fed events.
 */
namespace Match3Museum
{
    using Common;
    using System;

    public interface ITutorial
    {
        event EventHandler BeforeStart;

        event EventHandler Done;

        void Do();

        void Start();

        void Stop();

        bool Handle(TutorialHandler typehandler, object[] args);

        /// <summary>
        /// The (object sender, e) signature lets this method be attached directly as a handler to
        /// an event with that argument type.
        /// </summary>
        void ValidateEventFromEventSource(object sender, EventArgsGeneric<EventSources, int, EventSourceData> e);

        TutorialSteps TutorialSteps { get; }

        /// <summary>
        /// Has a setter, so code outside the tutorial can change Started.
        /// </summary>
        bool Started { get; set; }
    }
}
