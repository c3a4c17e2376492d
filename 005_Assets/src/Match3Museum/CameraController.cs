/*
 * Fronts a Unity camera set through Initialize, which also passes it to the touch-camera
 * component; the position, rect and projection calls go to that camera.
 */
using UnityEngine;

namespace Match3Museum
{
	public class CameraController : ICameraController
	{
		private UnityEngine.Camera _camera;
		private readonly IMobileTouchCamera _mobileTouchCamera;

		public CameraController(IMobileTouchCamera mobileTouchCamera)
		{
			_mobileTouchCamera = mobileTouchCamera;
		}

		public void SetCameraPosition(Vector2 pos)
		{
			_camera.transform.localPosition = pos;
		}

		public Vector2 GetCameraPosition()
		{
			return _camera.transform.localPosition;
		}

		public Rect CameraRect
		{
			get
			{
				if (_camera == null)
				{
					return new Rect(0, 0, 0, 0);
				}
				// Orthographic size is half the view height, so height is twice that and width is
				// height times aspect; for example, size 5 at aspect 1.6 gives 10 by 16.
				var ang = _camera.orthographicSize * 2;
				var width = ang * _camera.aspect;

				// Subtracting half the size from the camera position centers the rect on the
				// camera.
				return new Rect((Vector2)_camera.transform.position - new Vector2(width / 2, ang / 2), new Vector2(width, ang));
			}
		}

		public void Initialize(UnityEngine.Camera camera)
		{
			_camera = camera;
			_mobileTouchCamera.AssignCamera(camera);
		}

		public Vector3 WorldToViewportPoint(Vector3 pos)
		{
			return _camera.WorldToViewportPoint(pos);
		}

		public Vector3 WorldToScreenPoint(Vector3 pos)
		{
			return _camera.WorldToScreenPoint(pos);
		}

		public void ResetCameraBoundaries()
		{
			_mobileTouchCamera.ResetCameraBoundaries();
		}

		public float GetOrthographicSize()
		{
			return _camera.orthographicSize;
		}
	}
}
