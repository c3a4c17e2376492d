/*
 * Captures a lives display update (text, unlimited-lives flag and icon) as a command that sends
 * those stored values to the HUD view whenever Do is called.
 */
using UnityEngine;

namespace Assets.scripts.Common.HUD.UpdateHudActions
{
    public class SetLifeHudCommand : BaseUpdateHudCommand
    {
        private readonly string _text;
        private readonly bool _unlimitedLivesStatus;
        private readonly Sprite _icon;

        public SetLifeHudCommand(Match3Museum.IHud hudView, string text, bool unlimitedLivesStatus, Sprite icon ) : base(hudView)
        {
            _text = text;
            _unlimitedLivesStatus = unlimitedLivesStatus;
            _icon = icon;
        }

        /// <summary>
        /// Because the fields are read-only, calling Do again repeats exactly the same update.
        /// </summary>
        public override void Do()
        {
            _hudView.SetLife(_text, _unlimitedLivesStatus, _icon);
        }
    }
}
