/*
 * Resumes the injected flow command through Continue, then completes this command straight away.
 */
using UnityEngine;
using Zenject;
using Fungus;

namespace Match3Museum {
	public class ContinueFlowCommand : Common.Command {
        Command _flowcmd;

        [Inject]
        public ContinueFlowCommand(Command flowcmd) {
            _flowcmd = flowcmd;
        }

        public override void Do() {
            _flowcmd.Continue();
            OnDone();
        }

        
	}
}
