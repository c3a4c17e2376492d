/*
 * A component on a pooled effect visual: Activate and Deactivate switch its game object on and
 * off, and the three getters return inspector-set timings as they are.
 */
using UnityEngine;

namespace Match3
{
    public class EffectComponentHolder : MonoBehaviour, IEffectComponentHolder
    {
        /// <summary>
        /// These values are returned unchanged; nothing here checks their range.
        /// </summary>
        [SerializeField] private float _duration;
        [SerializeField] private float _waitTime;
        [SerializeField] private float _actionTime;

        public GameObject GameObject => gameObject;

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        public float GetDuration()
        {
            return _duration;
        }

        public float GetWaitTime()
        {
            return _waitTime;
        }

        public float GetActionTime()
        {
            return _actionTime;
        }
    }
}
