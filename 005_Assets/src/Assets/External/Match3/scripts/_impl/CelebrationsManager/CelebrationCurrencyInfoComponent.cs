/*
 * Inspector-assigned references for a celebration currency display: a parent object, a text label
 * and a heart button, exposed as read-only properties.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class CelebrationCurrencyInfoComponent : MonoBehaviour
    {
        [SerializeField] private GameObject _parent;
        [SerializeField] private Text _text;
        [SerializeField] private Button _buttonHeart;

        public GameObject Parent => _parent;
    
        public Text Text => _text;

        public Button ButtonHeart => _buttonHeart;
    }
}
