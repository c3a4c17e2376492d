/*
 * Holds one bonus level's number, active flag and time limit. Activate sets the limit and turns
 * the level on, and StartTimer later turns the limit into an end time based on server time. The
 * IsActive getter switches the level off once that time has passed. The state is written under the
 * holder's name before saving and read back on load. Loading raises no events, so Init raises
 * Changed afterwards.
 */
using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// An event's bonus level: its number, whether it is offered, and the seconds it stays offered
    /// once started; saved under its name.
    /// </summary>
    public class BonusLevelInfoHolder : IBonusLevelInfoHolder
    {
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly string _name;
        private readonly string _prefix;
        private bool _isActive;
        /// <summary>
        /// Limit in seconds; 0 or less means StartTimer sets no end time.
        /// </summary>
        private int _time;
        /// <summary>
        /// Null until StartTimer runs after an Activate.
        /// </summary>
        private DateTime? _endTime;

        public event EventHandler Changed;
        public event EventHandler<EventArgsGeneric<bool>> StateChanged;

        public BonusLevelInfoHolder(ISaveManager saveManager, IGameInitializator gameInitializator, IServerTimeLoader serverTimeLoader,
            string name, string prefix, IBonusMechanicsConfig config, LevelChainType chainType)
        {
            _serverTimeLoader = serverTimeLoader;
            _name = name;
            _prefix = prefix;
            LevelChainType = chainType;
            // A new holder starts at level 1.
            LevelNumber = 1;
            saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleLoad;
        }

        public bool IsActive
        {
            get
            {
                // Expiry is checked only when this property is read, so a read can raise
                // StateChanged and Changed. With Activate(3600) and StartTimer at server time T,
                // the first read at T + 3600 or later returns false.
                if (_isActive && _endTime.HasValue && _serverTimeLoader.CurrentTime >= _endTime.Value)
                {
                    SetActive(false);
                }
                return _isActive;
            }
        }

        public LevelChainType LevelChainType { get; private set; }

        /// <summary>
        /// The prefix followed by the number; level 3 gives the prefix then 3.
        /// </summary>
        public string LevelName => _prefix + LevelNumber;

        public int LevelNumber { get; private set; }

        public bool IsLevelNumberVisible => true;

        public void Init()
        {
            OnChanged();
        }

        /// <summary>
        /// A null level keeps the current number. If the holder is already active, the new limit is
        /// stored but no events are raised.
        /// </summary>
        public void Activate(int time, int? level = null)
        {
            _time = time;
            _endTime = null;
            if (level.HasValue)
            {
                LevelNumber = level.Value;
            }
            SetActive(true);
        }

        public void StartTimer()
        {
            // Only the first call after Activate sets the end time, so calling it again does not
            // restart the countdown.
            if (_time > 0 && !_endTime.HasValue)
            {
                _endTime = _serverTimeLoader.CurrentTime.AddSeconds(_time);
            }
        }

        public void Complete()
        {
            // Raises no event and does not deactivate.
            LevelNumber++;
        }

        public void Deactivate()
        {
            _endTime = null;
            SetActive(false);
        }

        public void Reset()
        {
            LevelNumber = 1;
            Deactivate();
        }

        private void SetActive(bool active)
        {
            // Events are raised only on a real change of state.
            if (_isActive == active)
            {
                return;
            }
            _isActive = active;
            StateChanged?.Invoke(this, new EventArgsGeneric<bool>(active));
            OnChanged();
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var data = new DataRepository();
            data.Put("level", LevelNumber);
            data.Put("active", _isActive);
            data.Put("time", _time);
            if (_endTime.HasValue)
            {
                data.Put("end", _endTime.Value);
            }
            e.SomeObject.Put(_name, data);
        }

        /// <summary>
        /// Fields are set directly, so no events fire. Missing keys give level 1, inactive, no
        /// limit and no end time.
        /// </summary>
        private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var data = e.SomeObject.GetNestedRepository(_name);
            LevelNumber = data.Get("level", 1);
            _isActive = data.Get("active", false);
            _time = data.Get("time", 0);
            // The end time is restored only when it was saved, so an unstarted timer stays
            // unstarted.
            _endTime = data.HasKey("end") ? data.Get("end", DateTime.MinValue) : (DateTime?)null;
        }
    }
}
