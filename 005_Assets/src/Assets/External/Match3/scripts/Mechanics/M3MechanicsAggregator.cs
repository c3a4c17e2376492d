/*
 * Keeps a registry of event mechanics keyed by sender, and lets callers register, remove, enable
 * and disable each one or ask for one that is enabled. Each entry is wrapped so the aggregator
 * remembers whether it switched that mechanic on. Activate and deactivate calls go through the
 * wrapper, which sets the flag and then calls Enable or Disable. Adding a sender twice, or acting
 * on a sender that is not registered, logs an error and changes nothing. More than one entry may
 * be active at the same time.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using UnityEngine;

namespace Assets.External.Match3.scripts.Mechanics
{
    public class M3MechanicsAggregator : IM3MechanicsAggregator
    {
        /// <summary>
        /// Pairs a mechanic with an Active flag that starts false and changes only through Activate
        /// and Deactivate here, so it reflects those calls rather than the mechanic's own state.
        /// </summary>
        private class ActiveMechanics
        {
            public ActiveMechanics(IEventMechanics mechanics)
            {
                Mechanics = mechanics;
            }

            public IEventMechanics Mechanics { get; private set; }
            public bool Active { get; private set; }

            public void Activate()
            {
                Active = true;
                Mechanics.Enable();
            }

            public void Deactivate()
            {
                Active = false;
                Mechanics.Disable();
            }
        }

        /// <summary>
        /// Senders compare by celebration type, so two different sender objects with the same type
        /// address the same entry.
        /// </summary>
        private readonly Dictionary<M3MechanicsSender, ActiveMechanics> _mechanics = new Dictionary<M3MechanicsSender, ActiveMechanics>();

        public void AddMechanics(M3MechanicsSender sender, IEventMechanics mechanics)
        {
            if (_mechanics.ContainsKey(sender))
            {
                Debug.LogError("Already existing sender: " + sender);
                return;
            }

            _mechanics.Add(sender, new ActiveMechanics(mechanics));
        }

        public void RemoveMechanics(M3MechanicsSender sender)
        {
            if (!_mechanics.ContainsKey(sender))
            {
                Debug.LogError("Non-existing sender: " + sender);
                return;
            }

            // Removal drops the entry without calling Disable on the mechanic.
            _mechanics.Remove(sender);
        }

        public void ActivateMechanics(M3MechanicsSender sender)
        {
            if (!_mechanics.ContainsKey(sender))
            {
                Debug.LogError("Non-existing sender: " + sender);
                return;
            }

            _mechanics[sender].Activate();
        }

        public void DeactivateMechanics(M3MechanicsSender sender)
        {
            if (!_mechanics.ContainsKey(sender))
            {
                Debug.LogError("Non-existing sender: " + sender);
                return;
            }

            _mechanics[sender].Deactivate();
        }

        /// <summary>
        /// Returns whichever active entry the dictionary enumerates first, or null when none is
        /// active. With two active entries, the one returned depends on enumeration order.
        /// </summary>
        public IEventMechanics GetActiveMechanics()
        {
            if (_mechanics.Any(m => m.Value.Active))
            {
                return _mechanics.First(m => m.Value.Active).Value.Mechanics;
            }

            return null;
        }

        /// <summary>
        /// Unlike the other lookups, an unknown sender returns null quietly with no error logged.
        /// </summary>
        public IEventMechanics GetMechanicsBySender(M3MechanicsSender sender)
        {
            if (_mechanics.ContainsKey(sender))
            {
                return _mechanics[sender].Mechanics;
            }

            return null;
        }
    }
}
