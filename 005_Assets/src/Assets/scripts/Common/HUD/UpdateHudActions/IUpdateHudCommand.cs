/*
 * A single HUD update step, run through its Do method.
 */
namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public interface IUpdateHudCommand
    {
        void Do();
    }
}
