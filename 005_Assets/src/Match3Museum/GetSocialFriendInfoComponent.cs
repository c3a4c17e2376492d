/*
 * Fills one friend entry with a name and a join date; the date must arrive as formatted text
 * because it is shown unchanged.
 */
using TMPro;
using UnityEngine;

namespace Match3Museum
{
    public class GetSocialFriendInfoComponent : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _friendNameText;
        [SerializeField] private TextMeshProUGUI _friendJoinDateText;

        public void Init(string friendName, string joinDate)
        {
            _friendNameText.text = friendName;
            _friendJoinDateText.text = joinDate;
        }
    }
}
