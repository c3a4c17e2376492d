/*
 * Accepts IUpdateHudCommand objects and can clear them.
 */
using Assets.scripts.Common.HUD.UpdateHudActions;

namespace Assets.scripts.Common.HUD
{
    public interface IHudCommandsExecuter
    {
        void Add(IUpdateHudCommand command);
        void Clear();
    }
}
