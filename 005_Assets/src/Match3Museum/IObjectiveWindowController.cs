/*
 * Exposes two events, one without data for the coming-soon presentation and one carrying
 * tab-change info.
 */
namespace Match3Museum
{
	using System;
	using Common;

	public interface IObjectiveWindowController
    {
        event EventHandler<EventArgs> ComingSoonPresented;
        event EventHandler<EventArgsGeneric<ObjectiveTabChangedInfo>> TabChanged;
    }
}
