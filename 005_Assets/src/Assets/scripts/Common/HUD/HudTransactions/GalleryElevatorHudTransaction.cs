/*
 * Names the gallery elevator effect as a HUD transaction type.
 */
using System;
namespace Assets.scripts.Common.HUD.HudTransactions {
	public class GalleryElevatorHudTransaction : IHudTransaction {
		public HudTransactionTypes Type {
			get { return HudTransactionTypes.GalleryElevatorEffect; }
		}
	}
}
