/*
 * Finds the event mechanics registered for a sender and resets them, then completes.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts.Mechanics;

namespace Common
{
    public class ResetM3MechanicsCommand : Command
    {
        private readonly IM3MechanicsAggregator _m3MechanicsAggregator;
        private readonly M3MechanicsSender _m3MechanicsSender;

        public ResetM3MechanicsCommand(IM3MechanicsAggregator m3MechanicsAggregator, M3MechanicsSender m3MechanicsSender)
        {
            _m3MechanicsAggregator = m3MechanicsAggregator;
            _m3MechanicsSender = m3MechanicsSender;
        }

        public override void Do()
        {
            IEventMechanics eventMechanics = _m3MechanicsAggregator.GetMechanicsBySender(_m3MechanicsSender);
            // When no mechanics exist for the sender, the lookup returns null and the reset is
            // skipped, but OnDone still runs, so the command still completes.
            if (eventMechanics != null)
            {
                eventMechanics.Reset();
            }

            OnDone();
        }
    }
}
