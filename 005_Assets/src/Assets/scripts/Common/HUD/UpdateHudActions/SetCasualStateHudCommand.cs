/*
 * Defers a HUD update by capturing four flags at construction and passing them to the HUD's
 * SetCasualState only when Do is called.
 */
using Match3Museum;

namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetCasualStateHudCommand : BaseUpdateHudCommand
    {
        private readonly bool _snowflakes;
        private readonly bool _heart;
        private readonly bool _dino;
        private readonly bool _bats;

        public SetCasualStateHudCommand(IHud hudView, bool snowflakes, bool heart, bool dino, bool bats) : base(hudView)
        {
            _snowflakes = snowflakes;
            _heart = heart;
            _dino = dino;
            _bats = bats;
        }

        public override void Do()
        {
            // All four arguments are booleans, so a swapped pair would still compile; their order
            // must match what SetCasualState expects.
            _hudView.SetCasualState(_snowflakes, _heart, _dino ,_bats);
        }

    }
}
