/*
 * Tells the flowchart's parallels controller that the item named by the serialized _id is
 * complete, then lets the block move on at once. The command itself never waits for anything.
 */
using System.Collections.Generic;
using UnityEngine;
using Fungus;

namespace Fungus
{
    /// <summary>
    /// Completes the item with the given id in the flowchart's parallels controller.
    /// </summary>
    [AddComponentMenu("")]
    [CommandInfo("Narrative",
                 "Complete Parallel Item",
                 "Complete Parallel Item",
                  0)]
    public class CompleteParallelItemCommand : Command
    {
        [SerializeField]string _id;
        
        public override void OnEnter()
        {
            // The controller is looked up on the flowchart each time the command runs, so the
            // command keeps no reference to it between runs.
            Common.IParallelsController c =  GetFlowchart().GetInterface<Common.IParallelsController>();
            c.CompleteItem(_id);
            Continue();
        }
        
        public override void Initialize(){}
        
        /// <summary>
        /// Returns an empty dictionary. _id is not written into it, and DeSerialize reads nothing
        /// back.
        /// </summary>
        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            return dic;
        }
        
        public override void DeSerialize(Dictionary<string, object> dic)
        {
        }
    }
}
