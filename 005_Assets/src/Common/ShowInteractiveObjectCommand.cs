/*
 * Holds two commands that show or hide one named interactive object through the interactive object
 * manager. They forward flags fixed at construction and complete as soon as the manager returns.
 * Show passes a flow type and sound, save and force flags; hide passes only save and force.
 */
using Common.InteractiveObjects;
using Match3Museum;

namespace Common
{
    public class ShowInteractiveObjectCommand : Command
    {
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly InteractiveObjectsNames _interactive;

        private readonly ShowInteractiveFlowTypes _flowType;
        private readonly bool _withSound;
        private readonly bool _withSave;
        private readonly bool _force;

        /// <summary>
        /// Defaults are service flow, with sound, with save and not forced, so a caller that names
        /// only the object gets those.
        /// </summary>
        public ShowInteractiveObjectCommand(IInteractiveObjectManager interactiveObjectManager, InteractiveObjectsNames interactive,
            ShowInteractiveFlowTypes flowType = ShowInteractiveFlowTypes.Service, bool withSound = true, bool withSave = true, bool force = false)
        {
            _interactiveObjectManager = interactiveObjectManager;
            _interactive = interactive;

            _flowType = flowType;
            _withSound = withSound;
            _withSave = withSave;
            _force = force;

        }

        public override void Do()
        {
            // Arguments go in the manager's order: object, flow, sound, save, force.
            _interactiveObjectManager.ShowInteractiveObject(_interactive, _flowType, _withSound, _withSave, _force);
            OnDone();
        }
    }

    public class HideInteractiveObjectCommand : Command
    {
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly InteractiveObjectsNames _interactive;

        private readonly bool _withSave;
        private readonly bool _force;

        /// <summary>
        /// The defaults save the change and do not force it, the same as the show command's save
        /// and force defaults.
        /// </summary>
        public HideInteractiveObjectCommand(IInteractiveObjectManager interactiveObjectManager, InteractiveObjectsNames interactive, bool withSave = true, bool force = false)
        {
            _interactiveObjectManager = interactiveObjectManager;
            _interactive = interactive;

            _withSave = withSave;
            _force = force;
        }

        public override void Do()
        {
            _interactiveObjectManager.HideInteractiveObject(_interactive, _withSave, _force);
            OnDone();
        }
    }
}
