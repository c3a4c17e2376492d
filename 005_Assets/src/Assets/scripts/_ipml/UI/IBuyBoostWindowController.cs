/*
 * Exposes one event, ItemBought, which carries the ItemType that was bought.
 */
using Common;
using Match3;
using System;

namespace Assets.scripts._ipml.UI {
	public interface IBuyBoostWindowController {
		event EventHandler<EventArgsGeneric<ItemType>> ItemBought;
	}
}
