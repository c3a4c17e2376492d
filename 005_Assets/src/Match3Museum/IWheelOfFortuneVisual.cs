/*
 * Wheel of fortune view contract covering spin direction and speed, the result index, icon
 * sprites, spin button text, spin and exit enabling, and a RotationFinished event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Museum
{
    public interface IWheelOfFortuneVisual
    {
        event EventHandler RotationFinished;
        void WheelGo(bool leftRotate, float speed);
        void WheelResult(int rez);
        void SetIcons(List<Sprite> sprites);
        /// <summary>
        /// It takes a Func rather than a string, so the implementation can fetch fresh text each
        /// time it calls it.
        /// </summary>
        void SetGetSpinButtonText(Func<string> getSpinButtonText);
        void ResetSpin();
        void ShowSpin();
        void EnableSpin(bool enable);
        void EnableExit(bool enable);
        void ShowIcon(int id, bool show);
        IFortuneArrowHandler FortuneArrowHandler { get; }
    }
}
