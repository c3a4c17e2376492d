/*
 * Adds extra copies of analytics events, suffixed "_lim", during an early window after the
 * player's registration. Server variables supply the event-name prefixes and the maximum day
 * count. The saved game state supplies the registration date. Until both handlers have run, Modify
 * does nothing: prefixes start null and the date starts at MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine.Purchasing.MiniJSON;
using static Common.ParseUtils;

namespace Assets.scripts.Common.Analytics
{
    public class RegistrationDateEventsModifier : IAppsFlyerEventsModifier
    {
        private const string SERVER_DATA_KEY = "af_regdate_events_data";
        
        private readonly IServerVariablesLoader _serverVariablesLoader;
        private readonly IGameInitializator _gameInitializator;
        private readonly IServerTimeLoader _serverTimeLoader;
        
        private List<string> _prefixesOfEventsToMultiply = null;
        private int _daysPassed = 0;
        private DateTime _registrationDate = DateTime.MaxValue;
        
        public RegistrationDateEventsModifier
            (IServerVariablesLoader serverVariablesLoader,
            IGameInitializator gameInitializator,
            IServerTimeLoader serverTimeLoader)
        {
            _serverVariablesLoader = serverVariablesLoader;
            _gameInitializator = gameInitializator;
            _serverTimeLoader = serverTimeLoader;
            _serverVariablesLoader.VariablesLoaded += HandleVariablesLoaded;
            _gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }
        
        /// <summary>
        /// Appends a copy of each matching event named with "_lim" and with its own parameter
        /// dictionary. Copies are gathered first, because adding while iterating would break the
        /// foreach. Example: registered 2.5 days ago with max_days_passed 3, "level_win" gains
        /// "level_win_lim"; at 3.2 days nothing is added.
        /// </summary>
        public void Modify(List<EventToTrack> events)
        {
            if (_prefixesOfEventsToMultiply == null) return;
            if (_serverTimeLoader.CurrentTime < _registrationDate) return;
            var daysPassed = (_serverTimeLoader.CurrentTime - _registrationDate).TotalDays;
            // The elapsed time is a fractional day count, so the window closes as soon as it
            // exceeds the whole-day limit.
            if (daysPassed > _daysPassed) return;

            var oldEvents = new List<EventToTrack>();
            
            foreach (var eventToTrack in events)
            {
                if (!_prefixesOfEventsToMultiply.Any(p => eventToTrack.Name.StartsWith(p))) continue;
                oldEvents.Add(new EventToTrack(eventToTrack.Name + "_lim", new Dictionary<string, string>(eventToTrack.Params), eventToTrack.SendOnce));
            }
            
            events.AddRange(oldEvents);
        }
        
        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // If the stored value is missing or unparsable, registration counts from now, which
            // keeps the window open.
            var registrationDatastring = e.SomeObject.Get("registration_data", string.Empty);
            if (!DateTime.TryParse(registrationDatastring, CultureInfo.InvariantCulture, DateTimeStyles.None,
                    out _registrationDate))
            {
                _registrationDate = DateTime.UtcNow;
            }
        }

        private void HandleVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Clears the previous config first, so missing data or a failed parse turns the
            // duplication off.
            _prefixesOfEventsToMultiply = null;
            _daysPassed = 0;
            
            if (e.SomeObject.HasKey(SERVER_DATA_KEY))
            {
                var stringData = e.SomeObject.Get(SERVER_DATA_KEY, string.Empty);
                // Any exception from deserializing or parsing is swallowed; values assigned before
                // the throw stay in place.
                try
                {
                    var dictionary = Json.Deserialize(stringData) as Dictionary<string, object>;
                    if (dictionary != null)
                    {
                        _prefixesOfEventsToMultiply = ParseList("prefixes_of_events", dictionary, new List<string>());
                        _daysPassed = Parse<int>("max_days_passed", dictionary, 0);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
