/*
 * Flowchart command that sets the idle unique id on a named character's idle actions controller
 * and then continues the flowchart. It finds the controller through the flowchart's
 * ICharactersManager; when no controller comes back for the name, nothing is changed but execution
 * still goes on. The command keeps no runtime state to save, so Serialize returns an empty
 * dictionary and DeSerialize ignores its input.
 */
#region

using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

#endregion

namespace Fungus
{
    [AddComponentMenu("")]
    [CommandInfo("Narrative",
                 "Update Idle Animation State",
                 "Update Idle Animation State")]
    public class UpdateIdleAnimationState : Command
    {
        [SerializeField]    
        private string _characterName = string.Empty;
        [SerializeField]    
        private string _idleUniqueId = string.Empty;

        public string CharacterName
        {
            get
            {
                return _characterName;
            }
        }

        public string IdleUniqueId
        {
            get
            {
                return _idleUniqueId;
            }
        }

        public override void OnEnter()
        {
            ICharactersManager charactersManager = GetFlowchart().GetInterface<ICharactersManager>();
            IIdleActionsController idleActionsController = charactersManager.GetIdleController(_characterName);
            if (idleActionsController != null)
            {
                idleActionsController.IdleUniqueId = _idleUniqueId;
            }

            // Reached on both branches, so a character with no controller never stalls the
            // flowchart.
            Continue();
        }

        public override void Initialize()
        {
        }

        public override Dictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>();
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
        }
    }
}
