using System.Collections.Generic;
using Assets.scripts.Common.Leaderboards;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// Shows the league its opener passes (AdditionalItem); the opener acts when it closes.
    /// </summary>
    public class GalleryPromotionWindowController : Window
    {
        public GalleryPromotionWindowController(LogicAtomWindow windowType)
            : base(windowType)
        {
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            IGalleryPromotionWindow window = CreateView<GalleryPromotionWindow>(binder, "GalleryPromotionWindow", GUILayer.Popups);
            // args must carry a GalleryLeagueWithPointsDescription under AdditionalItem; a missing
            // key or another type throws here.
            window.Init((GalleryLeagueWithPointsDescription)args[TypeOfParam.AdditionalItem]);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_GALLERY_PROMOTION_CLOSE, (s, s1) => true, HandleCloseClick);
        }

        private void HandleCloseClick(int obj)
        {
            // The result is always Undefined, so the opener can tell only that it closed.
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
