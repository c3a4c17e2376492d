/*
 * Fetches in-game event definitions through the web client and rebuilds the item list from the
 * JSON reply. Load only starts the request, and items are filled in the callback, so Items is not
 * current until Loaded fires. Each reply clears the list first and then adds one item per valid
 * row under "events". Any exception while parsing empties the list again, so a partial result is
 * never kept. Loaded fires for a success, a skip and a failure alike.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine.Purchasing.MiniJSON;

public class CelebrationsConfig : ICelebrationsConfig
{
    private readonly List<ICelebrationConfigItem> _items = new List<ICelebrationConfigItem>();

    private readonly IWebClient _webClient;
    private readonly ICheckDataFactory _checkDataFactory;

    public CelebrationsConfig(IWebClient webClient, ICheckDataFactory checkDataFactory)
    {
        _webClient = webClient;
        _checkDataFactory = checkDataFactory;
    }

    public List<ICelebrationConfigItem> Items
    {
        // Returns the live list, so its contents change whenever a reply is handled.
        get { return _items; }
    }

    /// <summary>
    /// Starts with an empty handler, so Loaded can be raised without a null check.
    /// </summary>
    public event EventHandler Loaded = (s, a) => { };

    public void Load()
    {
        _webClient.GetInGameEvents(HandleInGameEventsReceived);
    }

    private void HandleInGameEventsReceived(string s)
    {
        // Clearing first means a reply that is not a JSON object, or that has no valid rows,
        // leaves Items empty.
        _items.Clear();
        
        try
        {
            var jsonNode = Json.Deserialize(s) as Dictionary<string, object>;
            if(jsonNode != null)
            {
                // A missing "events" key gives the empty list passed as the default.
                var data = ParseUtils.ParseList<object>("events", jsonNode, new List<object>());

                if (data != null)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        var row = data[i] as Dictionary<string, object>;
                        
                        if(row != null)
                        {
                            var paramsNode = (row.ContainsKey("params"))?row["params"] as Dictionary<string, object>:null;
                            var eventId = ParseUtils.Parse<string>("event_id", row, string.Empty);
                            var conditions = ParseUtils.ParseRepositoriesList<CheckData>("conditions", row);
                            var restartConditions = ParseUtils.ParseRepositoriesList<CheckData>("restart_conditions", row);

                            // Rows without a params object or with an empty event_id are skipped
                            // silently. For example, three rows with one lacking event_id give two
                            // items.
                            if(paramsNode != null && !string.IsNullOrEmpty(eventId))
                            {
                                ICelebrationConfigItem item = new CelebrationConfigItem(paramsNode, eventId, 
                                    conditions, restartConditions);
                                _items.Add(item);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            // This also discards any items added before the failure.
            _items.Clear();
        }

        // Listeners must inspect Items themselves, since this event carries no success flag.
        Loaded(this, EventArgs.Empty);
    }
}
