/*
 * Removes the carousel override registered under the stored tag, such as the one CreateCarousel
 * sets up, and then calls OnDone immediately.
 */
using Assets.scripts.Common.Carousel;

namespace Common
{
    public class DeactivateCarouselCommand : Command
    {
        private readonly ICarouselManager _carouselManager;
        private readonly Tag _tag;

        public DeactivateCarouselCommand(ICarouselManager carouselManager, Tag tag)
        {
            _carouselManager = carouselManager;
            _tag = tag;
        }

        public override void Do()
        {
            _carouselManager.DeactivateOverride(_tag);
            OnDone();
        }
    }
}
