/*
 * Upgrade window controller contract that toggles free updates and tutorial mode.
 */
namespace Match3Museum
{
	public interface IUpgradeWindowController
	{
		void SetFreeUpdates(bool free);
		void SetTutorial(bool tutor);
	}
}
