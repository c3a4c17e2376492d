using Assets.scripts.Common.Leaderboards;
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The league the player moves to, with their points, and a close button.
    /// </summary>
    public class GalleryPromotionWindow : BaseView, IGalleryPromotionWindow
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GalleryRewardPartComponent _leaguePart;

        [SerializeField]
        private TextMeshProUGUI _pointsText;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_GALLERY_PROMOTION_CLOSE, new ButtonEventSource(_closeButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void Init(GalleryLeagueWithPointsDescription info)
        {
            _leaguePart.Init(info);
            // Points show as a plain integer with no grouping.
            _pointsText.text = info.Points.ToString();
        }
    }
}
