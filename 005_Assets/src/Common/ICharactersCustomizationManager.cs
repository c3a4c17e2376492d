/*
 * Tracks whether each appearance id is chosen, available and owned, and raises events when the
 * customization or the availability changes. It also implements Match3Museum.IRewardHandler and
 * maps a prefab name to an overridden one.
 */
using System;

namespace Common {
	public interface ICharactersCustomizationManager : Match3Museum.IRewardHandler {
		event EventHandler<EventArgsGeneric<CharacterCustomizationChangedInfo>> CustomizationChanged;
		event EventHandler<EventArgsGeneric<string, bool>> CustomizationAvailableStateChanged;

		void ChooseAppearance(string appearanceId);
		void SetAppearanceAvailable(string appearanceId, bool available);
		void MarkAsOwned(string appearanceId, bool exist);

		bool IsAppearanceChosen(string appearanceId);
		bool IsAppearanceAvailable(string appearanceId);
		bool IsAppearanceOwned(string appearanceId);

		string GetOverriddenPrefabName(string prefabName);
	}
}
