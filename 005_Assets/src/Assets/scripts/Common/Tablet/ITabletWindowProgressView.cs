/*
 * View for the tablet window. It selects which narrative state to display and shows story progress
 * as a count out of a maximum, a day number, floor progress as a float, and the current and next
 * floor numbers.
 */
using Assets.scripts.Common.States.Narrative;

namespace Assets.scripts.Common.Tablet {
	public interface ITabletWindowProgressView {
		void SetVisibleState(NarrativeStateTypes state);

		void SetStoryProgress(int progress, int max);
		void SetDayNumber(int dayNumber);
		void SetFloorProgress(float progress);
		void SetFloorNumber(int floorNumber);
		void SetNextFloorNumber(int floorNumber);
	}
}
