/*
 * ScriptableObject asset holding the NPC list that NPCsManager reads through INPCsConfig.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public class NPCsConfig : ScriptableObject, INPCsConfig
    {
        [SerializeField, Header("список непесей")]
        private List<NPCData> _npcs = new List<NPCData>();

        public List<NPCData> NPCs => _npcs;
    }
}
