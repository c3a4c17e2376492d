/*
 * Defers a HUD update by storing the celebration type given at construction and passing it to the
 * HUD's CheckEventFinished only when Do is called.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Match3Museum;

namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class CheckEventFinishedHudCommand : BaseUpdateHudCommand
    {
        private readonly CelebrationType _celebrationType;

        public CheckEventFinishedHudCommand(IHud hudView, CelebrationType celebrationType) : base(hudView)
        {
            _celebrationType = celebrationType;
        }

        public override void Do()
        {
            _hudView.CheckEventFinished(_celebrationType);
        }
    }
}
