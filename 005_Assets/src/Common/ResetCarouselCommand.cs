/*
 * Resets the carousel state kept under a tag, then calls OnDone. The factory issues it in its
 * reset state with the Carousel tag.
 */
using Assets.scripts.Common.Carousel;
using Match3;

namespace Common
{
	public class ResetCarouselCommand : Command
	{
		private readonly ICarouselManager _carouselManager;
		private readonly Tag _tag;

		public ResetCarouselCommand(ICarouselManager carouselManager, Tag tag)
		{
			_carouselManager = carouselManager;
			_tag = tag;
		}

		public override void Do()
		{
			_carouselManager.ResetCarousel(_tag);
			OnDone();
		}
	}
}
