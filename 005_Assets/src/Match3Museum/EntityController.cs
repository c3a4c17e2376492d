/*
 * Holds a character's scene state: a unique id, name, prefab, skin, facing, animation name and a
 * pending walk. MoveToPoint only records the target and a callback. Update then steps toward the
 * target each frame and calls the callback once on arrival. Move teleports the character and
 * cancels any walk.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// A character's scene object: it walks to a point at its speed in units per second, faces a
    /// direction and plays an animation by name.
    /// </summary>
    public class EntityController : MonoBehaviour, IEntityController
    {
        /// <summary>
        /// This counter is shared by all instances, so ids start at 1 and rise by one for each
        /// created component.
        /// </summary>
        private static int _nextId;
        private AITransaction _transaction;
        private Vector3 _target;
        private Action<bool> _onReached;

        public int ID { get; } = ++_nextId;

        public string CharacterName { get; set; }

        public string PrefabName { get; set; }

        public float Speed { get; set; } = 1f;

        public GameObject Skin { get; set; }

        public CharacterDirection Direction { get; private set; }

        public string Animation { get; private set; }

        public Transform Transform => transform;

        public Vector2 Position => transform.localPosition;

        public float StoppingDistance => 0.0001f;

        public bool IsActiveTransaction => _transaction != null && _transaction.IsActive;

        public void SetTransaction(AITransaction transaction)
        {
            _transaction = transaction;
        }

        public void SetAnimation(string animationName, bool loop)
        {
            Animation = animationName;
        }

        public void Move(Vector3 position)
        {
            _onReached = null;
            transform.localPosition = position;
        }

        public void Rotate(CharacterDirection direction, bool animated)
        {
            Direction = direction;
        }

        public void MoveToPoint(Vector3 position, bool ignoreNavMesh, Action<bool> onDone)
        {
            _target = position;
            // A new target replaces the previous callback, and the old one is never called.
            _onReached = onDone;
        }

        private void Update()
        {
            if (_onReached == null)
            {
                return;
            }
            // Depth (z) belongs to the iso sorting, so the walk keeps it.
            var target = new Vector3(_target.x, _target.y, transform.localPosition.z);
            // With speed 5 and a 0.02 second frame, a step covers 0.1 units. MoveTowards never
            // overshoots, so the exact equality below is reached.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, Speed * Time.deltaTime);
            if (transform.localPosition == target)
            {
                // The callback is cleared before it is called, so a callback that starts a new
                // walk keeps its new callback.
                var onReached = _onReached;
                _onReached = null;
                onReached(true);
            }
        }
    }
}
