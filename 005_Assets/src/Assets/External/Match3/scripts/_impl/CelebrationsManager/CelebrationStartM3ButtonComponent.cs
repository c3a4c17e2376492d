/*
 * Holds inspector-assigned references for a celebration match-3 start button, namely its animated
 * button, a timer object and the start-button view, and exposes them to other code through
 * read-only properties.
 */
using UnityEngine;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{ 
    public class CelebrationStartM3ButtonComponent : MonoBehaviour
    {
        [SerializeField] private AnimatedButton _animatedButton;
        [SerializeField] private GameObject _timer;
        [SerializeField] private BaseM3StartButtonView _baseM3StartButtonView;
        
        public AnimatedButton AnimatedButton => _animatedButton;
        
        public GameObject Timer => _timer;

        public BaseM3StartButtonView M3StartButtonView => _baseM3StartButtonView;
    }
}
