/*
 * Flowchart command that marks one character customization as available or unavailable through the
 * characters customization manager, then continues at once. Its settings live only in serialized
 * fields, so Serialize returns an empty dictionary and DeSerialize does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "Set Customization Availibility",
                 "Set Customization Availibility")]
    [AddComponentMenu("")]
    public class SetCustomizationAvailibilityCommand : Command
    {

        [SerializeField]
        private string _customizationId;

        [SerializeField]
        private bool _available;

        public override void OnEnter()
        {
            var manager = GetFlowchart().GetInterface<Common.ICharactersCustomizationManager>();
            manager.SetAppearanceAvailable(_customizationId,_available);
            // Continues right after the call, without waiting on any event, unlike the window
            // commands.
            Continue();
        }

        public override void Initialize()
        {
        }

        public override Dictionary<string, object> Serialize()
        {
            var dict = new Dictionary<string, object>();
            return dict;
        }

        public override void DeSerialize(Dictionary<string, object> dic)
        {
        }
    }
}
