/*
 * Creates the story location map and completes only when the map reports it has loaded. The
 * handler unsubscribes first, so later loads do not complete the command again.
 */
using Match3Museum;

namespace Common
{
    public class ShowStoryLocationCommand : Command
    {
        private readonly ILocationMap _locationMap;

        public ShowStoryLocationCommand(ILocationMap locationMap)
        {
            _locationMap = locationMap;
        }

        public override void Do()
        {
            _locationMap.AfterMapLoaded += HandleMapLoaded;
            _locationMap.Create();
        }

        private void HandleMapLoaded(object sender, EventArgsGeneric<ILocationVisual, MapNames> e)
        {
            _locationMap.AfterMapLoaded -= HandleMapLoaded;
            OnDone();
        }
    }
}
