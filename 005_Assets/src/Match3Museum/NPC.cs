/*
 * Serializable data classes hold an NPC profile (icon, name, status, about text, follower counts,
 * posts) and each post's icon, author caption and comment list, all edited in the Unity Inspector.
 * Read-only properties expose the serialized fields, and both classes carry an ObjectiveType that
 * decides when the entry is unlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    [Serializable]
    public class NPCData
    {
        [SerializeField, Header("иконка")]
        private Sprite _icon;

        [SerializeField, Header("имя")]
        private string _name;

        /// <summary>
        /// The initializer only fills new entries; a value already serialized in the asset
        /// overrides it.
        /// </summary>
        [SerializeField, Header("статус")]
        private string _status = "Your Mutual Friend";

        [SerializeField, Header("о себе")]
        private string _about;

        /// <summary>
        /// NPCsManager treats ObjectiveType.None as unlocked from the start.
        /// </summary>
        [Header("таск, после которого открывается")]
        [SerializeField]
        private ObjectiveType _unlockObjectiveType;

        [SerializeField, Header("число последуемых")]
        private int _followings;

        [SerializeField, Header("число последователей")]
        private int _followers;

        [Header("посты")] [SerializeField] private List<NPCPostData> _posts;

        /// <summary>
        /// Returns the serialized list itself, so changes made by callers alter the config data.
        /// </summary>
        public List<NPCPostData> Posts => _posts;
        public string Name => _name;
        public string About => _about;
        public string Status => _status;
        public int Followers => _followers;
        public int Followings => _followings;
        public ObjectiveType UnlockObjectiveType => _unlockObjectiveType;
        public Sprite Icon => _icon;
    }

    [Serializable]
    public class NPCPostData
    {
        [Header("иконка")] [SerializeField] private Sprite _icon;

        [SerializeField, Header("подпись автора")]
        private string _name;

        [SerializeField, Header("таск, после которого открывается")]
        private ObjectiveType _unlockObjectiveType;

        [Header("комментарии")] [SerializeField] private List<string> _comments;

        public List<string> Comments => _comments;
        public string Name => _name;
        public ObjectiveType UnlockObjectiveType => _unlockObjectiveType;
        public Sprite Icon => _icon;
    }
}
