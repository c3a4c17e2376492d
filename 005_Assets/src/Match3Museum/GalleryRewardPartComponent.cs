/*
 * Fills a gallery reward panel from a league description: name text, league image, and the place
 * component, which receives the description's place.
 */
using Assets.scripts.Common.Leaderboards;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class GalleryRewardPartComponent : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _leagueNameText;
        [SerializeField]
        private GalleryLeaderboardPlaceComponent _placeComponent;
        [SerializeField]
        private Image _leagueImage;

        public void Init(GalleryLeagueDescription description)
        {
            // A null description leaves the panel's current contents unchanged.
            if (description != null)
            {
                _leagueNameText.text = description.Name;
                _leagueImage.sprite = description.Image;
                _placeComponent.Init(description.Place);
            }
        }
    }
}
