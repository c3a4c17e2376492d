/*
 * A lockable floors scroll that builds and tears down its visual, takes scroll parameters, and
 * allows or forbids moving up and down through write-only flags. A floor change animates from one
 * floor to another in a start and a finish call, each with an event named for its end.
 */
using System;

namespace Assets.scripts.Common.Gallery.Visual.Floors
{
    public interface IFloorsController : IBlockedScroll
    {
        event EventHandler StartAnimationFinished;
        event EventHandler FinishAnimationFinished;

        bool MovingUpAllowed { set; }
        bool MovingDownAllowed { set; }

        void CreateVisual();
        void DestroyVisual();
        void SetParameters(FloorsScrollParams parameters);
        void StartChangeFloorAnimation(int from, int to);
        void FinishChangeFloorAnimation(int from, int to);
    }
}
