/*
 * Command that shows or hides an event's Match-3 start button. With state true, it records the
 * event source with the resources manager and registers the controller with the aggregator at base
 * celebration priority, keyed by the source's name. With false, it undoes both steps in reverse
 * order. OnDone is signalled after either branch.
 */
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.M3StartButtons;
using Match3Museum;

namespace Common
{
    public class SetActiveEventM3ButtonState : Command
    {
        private readonly IActiveEventsResourcesManager _manager;
        private readonly IStartM3ButtonsAggregator _aggregator;
        private readonly IM3StartButtonController _controller;
        private readonly EventSources _eventSources;
        private readonly bool _state;

        public SetActiveEventM3ButtonState(IActiveEventsResourcesManager manager,
            IStartM3ButtonsAggregator aggregator, IM3StartButtonController controller,
            EventSources eventSources, bool state)
        {
            _manager = manager;
            _aggregator = aggregator;
            _controller = controller;
            _eventSources = eventSources;
            _state = state;
        }

        public override void Do()
        {
            if (_state)
            {
                _manager.AddStartM3ButtonInfo(_eventSources);
                // The key is the enum name, so the RemoveM3ButtonController call below finds the
                // same entry with the same ToString.
                _aggregator.AddM3ButtonController(_eventSources.ToString(), _controller, ButtonPriority.BaseCelebrationButtons);
            }
            else
            {
                // Removal runs in the opposite order to registration: controller first, then
                // resource info.
                _aggregator.RemoveM3ButtonController(_eventSources.ToString());
                _manager.RemoveStartM3ButtonInfo(_eventSources);
            }

            OnDone();
        }
    }
}
