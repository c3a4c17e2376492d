/*
 * Contract for turning the carousel on and off, creating per-tag overrides that can be activated,
 * deactivated, reset or marked shown, and looking up an overridden carousel by currency type.
 */
using Common;

namespace Assets.scripts.Common.Carousel
{
    public interface ICarouselManager
    {
        void Activate();

        void Deactivate();

        void CreateOverride(CarouselInfo carousel);

        void ActivateOverride(Tag carousel);

        void DeactivateOverride(Tag carousel);

        /// <summary>
        /// Resets the carousel.
        /// </summary>
        void ResetCarousel(Tag tag);

        void MarkAsShown(Tag carousel);

        CarouselInfo GetOverriddenCarouselInfoByCurrency(CurrencyItemType currencyType);
    }
}
