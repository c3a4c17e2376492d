/*
 * Keeps serialized references to the flowchart canvas and the say-dialog canvas, lets them be
 * replaced, and points both at a given UI camera.
 */
using UnityEngine;

namespace Match3Museum
{
    public class FlowChartCanvasHolder : MonoBehaviour, IFlowChartCanvasHolder
    {
        [SerializeField]
        private Canvas _flowChartCanvas;
        [SerializeField]
        private Canvas _sayDialogCanvas;

        public void AssignSayDialogCanvas(Canvas canvas)
        {
            _sayDialogCanvas = canvas;
        }

        public void AssignFlowChartCanvas(Canvas canvas)
        {
            _flowChartCanvas = canvas;
        }
        
        /// <summary>
        /// Both canvases must already be set, since the method dereferences each one. Call it again
        /// after reassigning a canvas so the new one gets the camera.
        /// </summary>
        public void AssignUICamera(Camera camera)
        {
            _flowChartCanvas.worldCamera = camera;
            _sayDialogCanvas.worldCamera = camera;
        }
    }
}
