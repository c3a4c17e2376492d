/*
 * Declares a holder that is given the Camera to use for UI.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface IFlowChartCanvasHolder
    {
        void AssignUICamera(Camera camera);
    }
}
