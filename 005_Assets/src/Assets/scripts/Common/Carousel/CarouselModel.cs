/*
 * Holds one carousel's info plus two flags, Active and IsShown, which start false and change only
 * through Activate, Deactivate and SetIsShown; the info is fixed at construction.
 */
using Assets.scripts.Common.Carousel;

using UnityEngine;

namespace Assets.scripts.Common.Carousel {
	public class CarouselModel {
		public CarouselModel (CarouselInfo info) {
			Info = info;
		}

		public CarouselInfo Info { get; private set; }
		public bool Active { get; private set; }
		public bool IsShown { get; private set; }

		public void Activate () {
			Active = true;
		}

		public void Deactivate () {
			Active = false;
		}

		public void SetIsShown (bool shown) {
			IsShown = shown;
		}
	}
}
