/*
 * Contract for event mechanics keyed by sender: a sender's mechanics can be added, removed,
 * activated and deactivated, and looked up by sender. GetActiveMechanics returns a single instance
 * rather than a collection.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts.Mechanics;

namespace Assets.External.Match3.scripts.Mechanics
{
    public interface IM3MechanicsAggregator
    {
        void AddMechanics(M3MechanicsSender sender, IEventMechanics mechanics);
        void RemoveMechanics(M3MechanicsSender sender);

        void ActivateMechanics(M3MechanicsSender sender);
        void DeactivateMechanics(M3MechanicsSender sender);

        IEventMechanics GetActiveMechanics();
        IEventMechanics GetMechanicsBySender(M3MechanicsSender sender);
    }
}
