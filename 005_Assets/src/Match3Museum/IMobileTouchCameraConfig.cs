/*
 * Read-only settings for a touch-driven camera. They cover plane axes, perspective zoom mode, zoom
 * limits with overzoom and overdrag margins, a two-dimensional boundary, follow and auto-scroll
 * damping, and optional rotation and tilt with angle limits. Raycast pick events are also part of
 * it, followed by input tuning values for springs, pinch, rotation detection and tilt.
 */
namespace Match3Museum
{
	using UnityEngine;

	public interface IMobileTouchCameraConfig
    {
        CameraPlaneAxes CameraAxes { get; }

        PerspectiveZoomMode PerspectiveZoomMode { get; }

        float CamZoomMin { get; }

        float CamZoomMax { get; }

        float CamOverzoomMargin { get; }

        float CamOverdragMargin { get; }

        /// <summary>
        /// BoundaryMin and BoundaryMax form a pair of opposite corners of a two-dimensional
        /// boundary.
        /// </summary>
        Vector2 BoundaryMin { get; }

        Vector2 BoundaryMax { get; }

        float CamFollowFactor { get; }

        AutoScrollDampMode AutoScrollDampMode { get; }

        float AutoScrollDamp { get; }

        AnimationCurve AutoScrollDampCurve { get; }

        float GroundLevelOffset { get; }

        bool EnableRotation { get; }

        bool EnableTilt { get; }

        float TiltAngleMin { get; }

        float TiltAngleMax { get; }

        /// <summary>
        /// Pick events come as 3D and 2D raycast variants, each with a single-pick and a
        /// double-click form.
        /// </summary>
        UnityEventWithRaycastHit OnPickItem { get; }

        UnityEventWithRaycastHit2D OnPickItem2D { get; }

        UnityEventWithRaycastHit OnPickItemDoubleClick { get; }

        UnityEventWithRaycastHit2D OnPickItem2DDoubleClick { get; }

        //input properties

        bool ExpertModeEnabled { get; }

        float ZoomBackSpringFactor { get; }

        float DragBackSpringFactor { get; }

        float AutoScrollVelocityMax { get; }

        float DampFactorTimeMultiplier { get; }

        bool IsPinchModeExclusive { get; }

        float CustomZoomSensitivity { get; }

        TerrainCollider TerrainCollider { get; }

        float RotationDetectionDeltaThreshold { get; }

        float RotationMinPinchDistance { get; }

        float RotationLockThreshold { get; }

        /// <summary>
        /// The pinch and rotation thresholds below are plain floats with no units stated in this
        /// contract.
        /// </summary>
        float PinchModeDetectionMoveTreshold { get; }

        float PinchTiltModeThreshold { get; }

        float PinchTiltSpeed { get; }
    }
}
