/*
 * Wraps a picture-index change as a command: the index is fixed at construction and sent to the
 * HUD view each time Do runs.
 */
namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetCurrentPictureIndexHudCommand : BaseUpdateHudCommand
    {
        private readonly int _index;

        public SetCurrentPictureIndexHudCommand(Match3Museum.IHud hudView, int index) : base(hudView)
        {
            _index = index;
        }

        public override void Do()
        {
            _hudView.SetCurrentPictureIndex(_index);
        }
    }
}
