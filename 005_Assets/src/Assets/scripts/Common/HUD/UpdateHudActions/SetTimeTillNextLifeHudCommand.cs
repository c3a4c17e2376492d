/*
 * Stores a preformatted next-life countdown string and passes it unchanged to the HUD view each
 * time Do runs.
 */
namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetTimeTillNextLifeHudCommand : BaseUpdateHudCommand
    {
        private readonly string _text;

        public SetTimeTillNextLifeHudCommand(Match3Museum.IHud hudView, string text) : base(hudView)
        {
            _text = text;
        }

        public override void Do()
        {
            _hudView.SetTimeTillNextLife(_text);
        }
    }
}
