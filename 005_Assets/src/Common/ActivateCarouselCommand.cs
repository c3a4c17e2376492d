/*
 * Applies the carousel override keyed by a tag, then calls OnDone. The factory passes the same
 * Carousel tag to the reset and deactivate commands.
 */
using Assets.scripts.Common.Carousel;
using Match3;

namespace Common
{
	public class ActivateCarouselCommand : Command
	{
		private readonly ICarouselManager _carouselManager;
		private readonly Tag _tag;

		public ActivateCarouselCommand(ICarouselManager carouselManager, Tag tag)
		{
			_carouselManager = carouselManager;
			_tag = tag;
		}

		public override void Do()
		{
			_carouselManager.ActivateOverride(_tag);
			OnDone();
		}
	}
}
