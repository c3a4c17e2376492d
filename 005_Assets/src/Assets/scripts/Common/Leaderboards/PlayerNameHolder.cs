/*
 * Holds the player's name. It is read from the repository on each game state update, or set to an
 * empty string when absent, and written back before every save. Assigning a different name
 * requests a save and raises NameChanged with the new value.
 */
using Common;
using JetBrains.Annotations;
using Match3Museum;

namespace Assets.scripts.Common.Leaderboards
{
    public class PlayerNameHolder : IPlayerNameHolder
    {
        private readonly IGameInitializator _gameInitializator;
        private readonly ISaveManager _saveManager;

        private string _name;

        public event System.EventHandler<EventArgsGeneric<string>> NameChanged; 

        public PlayerNameHolder([NotNull]IGameInitializator gameInitializator, [NotNull] ISaveManager saveManager)
        {
            _gameInitializator = gameInitializator;
            _saveManager = saveManager;

            _gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("player_name", _name);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The empty default makes HasName return false until a name has been stored.
            _name = e.SomeObject.Get("player_name", string.Empty);
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // Assigning the current value does nothing: there is no save and no event.
                if (_name != value)
                {
                    _name = value;
                    _saveManager.Save(false, false);
                    OnNameChanged(new EventArgsGeneric<string>(value));
                }
            }
        }

        public bool HasName()
        {
            // Both null and the empty string mean no name. A name made only of spaces still counts
            // as a name.
            return !(string.IsNullOrEmpty(Name));
        }

        protected virtual void OnNameChanged(EventArgsGeneric<string> e)
        {
            var handler = NameChanged;
            handler?.Invoke(this, e);
        }
    }
}
