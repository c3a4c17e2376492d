/*
 * Keeps three lists of character appearance ids (chosen, available and owned), writes them under
 * one nested repository key before each save and reads them back when game state loads. After
 * loading it merges in the config's default available and owned ids, and if nothing is chosen it
 * picks the first owned id. Ownership depends on availability, because MarkAsOwned refuses ids
 * that are not in the available list. Choosing an appearance replaces the single chosen id, raises
 * CustomizationChanged with the replacement data for both the old and the new appearance, and
 * saves. GetOverriddenPrefabName maps prefab names through the chosen appearances, and as a reward
 * handler the class marks a reward's appearance owned and then chooses it.
 */
using System.Collections.Generic;
using System.Linq;
using WelriNex;
using Match3Museum;

namespace Common
{
    public class CharactersCustomizationManager : ICharactersCustomizationManager, IRewardHandler
    {
        #region Init

        private readonly ISaveManager _saveManager;
        private readonly ICharactersCustomizationConfig _customizationConfig;
        private readonly IQuavinorLogger _logger;
        
        /// <summary>
        /// Start empty so the queries and GetOverriddenPrefabName work, returning false or the name
        /// unchanged, before any state is loaded.
        /// </summary>
        private List<string> _chosenCustomizations = new List<string>();
        private List<string> _availableCustomizations = new List<string>();
        private List<string> _ownedCustomizations = new List<string>();

        #endregion

        public CharactersCustomizationManager(ISaveManager saveManager, IGameInitializator gameInitializator,
            ICharactersCustomizationConfig customizationConfig, IQuavinorLogger logger)
        {
            _saveManager = saveManager;
            _customizationConfig = customizationConfig;
            _logger = logger;
            
            // The initializator is only used for this subscription and is not kept.
            saveManager.BeforeSavingToRepository += DoBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += DoWhenUpdateGameState;
        }
        
        public event System.EventHandler<EventArgsGeneric<CharacterCustomizationChangedInfo>> CustomizationChanged;
        public event System.EventHandler<EventArgsGeneric<string, bool>> CustomizationAvailableStateChanged;
        
        private void DoBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The three list fields are stored as they are under fixed keys, and the load handler
            // reads them back under the same keys.
            var saveRepo = new Dictionary<string, object>();

            saveRepo["chosen"] = _chosenCustomizations;
            saveRepo["available"] = _availableCustomizations;
            saveRepo["owned"] = _ownedCustomizations;

            e.SomeObject.Put("characters_customization", saveRepo);
        }
        
        private void DoWhenUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var chosenCustomization = e.SomeObject.GetNestedRepository("characters_customization");

            // Each key falls back to a new empty list, so state saved without this section still
            // loads with empty lists.
            _chosenCustomizations = chosenCustomization.Get("chosen", new List<string>());
            _availableCustomizations = chosenCustomization.Get("available", new List<string>());
            _ownedCustomizations = chosenCustomization.Get("owned", new List<string>());

            // Defaults are merged after loading, so ids added to the config later also reach
            // existing saves.
            AddDefaultCustomizations();
        }

        private void AddDefaultCustomizations()
        {
            var customizationsAvailable = _customizationConfig.GetDefaultAvailableCustomizations();
            // Availability is set first because MarkAsOwned rejects ids that are not yet
            // available. Each call that changes something also triggers its own save.
            foreach (var add in customizationsAvailable)
            {
                if (!IsAppearanceAvailable(add))
                {
                    SetAppearanceAvailable(add, true);
                }
            }

            var customizationsOwned = _customizationConfig.GetDefaultOwnedCustomizations();
            foreach (var add in customizationsOwned)
            {
                if (!IsAppearanceOwned(add))
                {
                    MarkAsOwned(add, true);
                }
            }
            
            if (_chosenCustomizations.Count == 0)
            {
                // Only used when nothing is chosen. If nothing is owned either, the chosen list
                // stays empty.
                var firstOwned = _ownedCustomizations.FirstOrDefault();

                if (firstOwned != null)
                {
                    _chosenCustomizations.Add(firstOwned);
                }
            }
        }

        public void ChooseAppearance(string appearanceId)
        {
            if (!_ownedCustomizations.Contains(appearanceId))
            {
                _logger.LogMessage($"Appearance: {appearanceId} is not exist yet. Can not choose customization.", LoggerLevel.Error, LoggerChannel.Game);
                return;
            }
            
            // Captured before the list is cleared so the event can report which appearance was
            // replaced.
            var oldCustomization = _chosenCustomizations.FirstOrDefault();
            
            var customization = _customizationConfig.GetCustomizationById(appearanceId);
            if (customization == null)
            {
                _logger.LogMessage($"Could not find appearance id: {appearanceId}", LoggerLevel.Critical, LoggerChannel.Game);
                return;
            }
            
            // Gathered before the clear below; after it, the old appearance's replacement data
            // could no longer be found.
            var replacementsForOld = _chosenCustomizations.SelectMany(c =>
            {
                var cus = _customizationConfig.GetCustomizationById(c);
                return cus.Customizations;
            }).ToArray();
            
            _chosenCustomizations.Clear();
            // At most one appearance is chosen at a time. Choosing the id that is already chosen
            // still raises the event, with its data listed twice.
            _chosenCustomizations.Add(appearanceId);

            var replacements = new List<CharacterCustomizationData>();
            replacements.AddRange(replacementsForOld);
            // Old entries come first, then new ones. For example, an old appearance with 2 entries
            // and a new one with 3 give an array of 5.
            replacements.AddRange(customization.Customizations);

            OnCustomizationChanged(new EventArgsGeneric<CharacterCustomizationChangedInfo>(
                new CharacterCustomizationChangedInfo(oldCustomization, appearanceId, replacements.ToArray())));
            
            _saveManager.Save(false, false);
        }

        public void SetAppearanceAvailable(string appearanceId, bool available)
        {
            // Making an already available id available again is logged and ignored. Removing an id
            // that is not listed still raises the event and saves.
            if (_availableCustomizations.Contains(appearanceId))
            {
                if (available)
                {
                    _logger.LogMessage($"Try to open already opened appearance: {appearanceId}", LoggerLevel.Error, LoggerChannel.Game);
                    return;
                }
            }

            if (available)
            {
                _availableCustomizations.Add(appearanceId);
            }
            else
            {
                _availableCustomizations.Remove(appearanceId);
            }
            
            OnCustomizationAvailableStateChanged(new EventArgsGeneric<string, bool>(appearanceId, available));
            _saveManager.Save(false, false);
        }

        public void MarkAsOwned(string appearanceId, bool exist)
        {
            if (!_availableCustomizations.Contains(appearanceId))
            {
                _logger.LogMessage($"Appearance: {appearanceId} is not available yet. Can not mark as owned.", LoggerLevel.Error, LoggerChannel.Game);
                return;
            }
            
            if (exist)
            {
                // Skips the add if the id is already owned, so the list never holds it twice.
                if (!_ownedCustomizations.Contains(appearanceId))
                {
                    _ownedCustomizations.Add(appearanceId);
                }
            }
            else
            {
                _ownedCustomizations.Remove(appearanceId);
            }

            _saveManager.Save(false, false);
        }

        public bool IsAppearanceChosen(string appearanceId)
        {
            return _chosenCustomizations.Contains(appearanceId);
        }

        public bool IsAppearanceAvailable(string appearanceId)
        {
            return _availableCustomizations.Contains(appearanceId);
        }

        public bool IsAppearanceOwned(string appearanceId)
        {
            return _ownedCustomizations.Contains(appearanceId);
        }

        public string GetOverriddenPrefabName(string prefabName)
        {
            // Walks the chosen ids in order and returns the To of the first entry whose From
            // matches. For example, with an entry From "Hero" To "HeroRed", "Hero" gives "HeroRed"
            // while "Dog" gives "Dog".
            foreach (var customizationId in _chosenCustomizations)
            {
                var customization = _customizationConfig.GetCustomizationById(customizationId);

                bool WhereClause(CharacterCustomizationData c)
                {
                    return c.From == prefabName;
                }

                var customizationData = customization.Customizations.FirstOrDefault(WhereClause);

                if (customizationData != null)
                {
                    return customizationData.To;
                }
            }

            return prefabName;
        }

        protected virtual void OnCustomizationChanged(EventArgsGeneric<CharacterCustomizationChangedInfo> e)
        {
            CustomizationChanged?.Invoke(this, e);
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            var customization = _customizationConfig.GetCustomizationByReward(currencyItem.CurrencyType);

            // True only when the config maps this currency type to an appearance.
            return customization != null;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            // The result is used without a null check, so the currency type must map to an
            // appearance, as CanAddReward tests.
            var customization = _customizationConfig.GetCustomizationByReward(currencyItem.CurrencyType);

            // Owned must come first, since ChooseAppearance rejects ids that are not owned.
            MarkAsOwned(customization.UniqueId, true);

            ChooseAppearance(customization.UniqueId);
        }
        
        protected virtual void OnCustomizationAvailableStateChanged(EventArgsGeneric<string, bool> e)
        {
            CustomizationAvailableStateChanged?.Invoke(this, e);
        }
    }
}
