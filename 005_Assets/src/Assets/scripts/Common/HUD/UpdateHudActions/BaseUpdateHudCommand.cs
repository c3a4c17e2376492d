/*
 * Base for HUD update commands: it keeps the HUD view passed in at construction, and each subclass
 * implements Do against that view.
 */
namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public abstract class BaseUpdateHudCommand: IUpdateHudCommand
    {
        protected readonly Match3Museum.IHud _hudView;
        public abstract void Do();

        protected BaseUpdateHudCommand(Match3Museum.IHud hudView)
        {
            _hudView = hudView;
        }
    }
}
