/*
 * MoveCamera records the start and target and hooks HandleTick into the game loop. Each tick eases
 * x and y by the elapsed share of the time. At the end it unhooks itself and raises Moved.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class CameraMover : ICameraMover
    {
        private readonly ICameraController _cameraController;
        private readonly IGameLoop _gameLoop;
        private Vector2 _from;
        /// <summary>
        /// Only x and y are kept; the z of the target point is dropped.
        /// </summary>
        private Vector2 _to;
        private float _time;
        private float _elapsed;
        private EasingFunction.Function _ease;

        public CameraMover(ICameraController cameraController, IGameLoop gameLoop)
        {
            _cameraController = cameraController;
            _gameLoop = gameLoop;
        }

        public event EventHandler Launched;
        public event EventHandler Moved;

        public bool IsMoving { get; private set; }

        public void MoveCamera(Vector3 point, float time, EasingFunction.Ease ease)
        {
            _from = _cameraController.GetCameraPosition();
            _to = point;
            _time = time;
            _elapsed = 0f;
            _ease = EasingFunction.GetEasingFunction(ease);
            // A call made during a move restarts from the current position without adding a second
            // tick handler.
            if (!IsMoving)
            {
                _gameLoop.Tick += HandleTick;
            }
            IsMoving = true;
            Launched?.Invoke(this, EventArgs.Empty);
        }

        private void HandleTick(object sender, EventArgs e)
        {
            _elapsed += Time.deltaTime;
            // A time of 0 or less jumps to the target on the first tick. With a time of 2 and 0.5
            // elapsed, t is 0.25.
            var t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
            _cameraController.SetCameraPosition(new Vector2(_ease(_from.x, _to.x, t), _ease(_from.y, _to.y, t)));
            if (t >= 1f)
            {
                _gameLoop.Tick -= HandleTick;
                IsMoving = false;
                Moved?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
