using Assets.scripts.Common.States.Narrative;
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// Switches the narrative state (story or gallery) and continues at once.
    /// </summary>
    [CommandInfo("Narrative",
                 "Set Narrative State",
                 "Set Narrative State")]
    [AddComponentMenu("")]
    public class SetNarrativeState : Command
    {
        [SerializeField]
        private NarrativeStateTypes _state;

        public override void OnEnter()
        {
            GetFlowchart().GetInterface<INarrativeStatesModel>().SetType(_state);
            Continue();
        }
    }
}
