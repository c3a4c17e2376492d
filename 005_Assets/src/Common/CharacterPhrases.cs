/*
 * Serializable inspector data that lists phrase strings for each game event or objective;
 * objective entries also carry a separate trash phrase list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Common
{
    [Serializable]
    public class CharacterPhrasesData
    {
        public GameEvent gameEvent;
        public List<string> phrases = new List<string>();
    }

    [Serializable]
    public class CharacterObjectivePhrasesData
    {
        public ObjectiveType objectiveType;
        public string designerObjectiveType = string.Empty;
        public List<string> phrases = new List<string>();
        public List<string> trashPhrases = new List<string>();

        public string GetObjectiveType()
        {
            // A non-empty designer string wins; an empty one falls back to the enum's name.
            return !string.IsNullOrEmpty(designerObjectiveType) ? designerObjectiveType : objectiveType.ToString();
        }
    }
}
