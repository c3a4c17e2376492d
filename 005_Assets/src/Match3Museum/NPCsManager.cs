/*
 * Keeps one unlocked flag per configured NPC, at matching indexes. The flags are computed at
 * construction and again on every FinishedObjective event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public class NPCsManager : INPCsManager
    {
        private readonly INPCsConfig _config;
        private readonly IObjectivesManager _objectiveManager;
        private List<bool> _unlocked = new List<bool>();
        public NPCsManager(INPCsConfig config, IObjectivesManager objectiveManager)
        {
            _config = config;
            _objectiveManager = objectiveManager;

            _objectiveManager.FinishedObjective += (sender, e) => UpdateUnlocked();
            
            UpdateUnlocked();
        }

        public List<NPCData> GetNPCs()
        {
            return _config.NPCs;
        }

        /// <summary>
        /// Returns the live list, so holders see later recalculations.
        /// </summary>
        public List<bool> GetUnlocked()
        {
            return _unlocked;
        }

        private void UpdateUnlocked()
        {
            for (var n = 0; n < _config.NPCs.Count; n++)
            {
                // An NPC with Quest2 is unlocked once IsObjectiveFinished("Quest2") is true, since
                // the enum name is the lookup key.
                var unlocked = (_config.NPCs[n].UnlockObjectiveType == ObjectiveType.None) || _objectiveManager.IsObjectiveFinished(_config.NPCs[n].UnlockObjectiveType.ToString());
                // Updates the list in place, so the reference from GetUnlocked stays current.
                if (_unlocked.Count <= n)
                    _unlocked.Add(unlocked);
                else
                    _unlocked[n] = unlocked;
            }
        }
    }
}
