/*
 * Adds the item named by the serialized _id to the flowchart's parallels controller, then lets the
 * flowchart move on to the next command. It takes no per-instance save data: Serialize writes an
 * empty dictionary and DeSerialize reads nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Assets.scripts.Common;

namespace Fungus
{
    /// <summary>
    /// Adds an item to the parallels controller.
    /// </summary>
    [CommandInfo("Narrative",
                 "Add Parallel Item",
                 "Add Parallel Item")]
    [AddComponentMenu("")]
    public class AddParallelItemCommand : Command
    {
        [SerializeField] private string _id;
        public override void OnEnter()
        {
            // The controller is looked up on each run rather than cached, so the flowchart must
            // expose an IParallelsController by the time this command executes.
            var parallels = GetFlowchart().GetInterface<Common.IParallelsController>();
            parallels.AddItem(_id);
            // Continue must run after AddItem so the next command sees the added item.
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
