using TMPro;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Shows a place in a league, counted from 1.
    /// </summary>
    public class GalleryLeaderboardPlaceComponent : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _placeText;

        public void Init(int place)
        {
            _placeText.text = place.ToString();
        }
    }
}
