/*
 * Command that tells the unlockable-content manager to unlock content, then reports completion
 * once that call returns.
 */
using Assets.scripts.Common.UnlockableContent;
using Common;
using Zenject;

namespace Match3Museum
{
    public class UnlockContentCommand : Command
    {
        private readonly IUnlockableContentManager _unlockableContentManager;

        [Inject]
        public UnlockContentCommand(IUnlockableContentManager unlockableContentManager)
        {
            _unlockableContentManager = unlockableContentManager;
        }
        
        public override void Do()
        {
            _unlockableContentManager.Unlock();
            OnDone();
        }
    }
}
