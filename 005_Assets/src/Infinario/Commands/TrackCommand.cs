/*
 * Stores one tracking event and turns it into a nested dictionary. The outer key "name" holds the
 * track endpoint and "data" holds customer ids, project token, event type, properties and
 * timestamp. The timestamp is fixed when the command is built, not when Execute runs.
 */
using System.Collections.Generic;

namespace Infinario.Commands
{
    internal class TrackCommand : Command
    {
        private string eventType;
        private Dictionary<string, object> properties;
        private double timestamp;
        private Dictionary<string, object> ids;
        private string projectToken;

        public TrackCommand(string eventType, Dictionary<string, object> properties, double timestamp, string projectToken, Dictionary<string, object> ids)
        {
            this.eventType = eventType;
            this.properties = properties;
            // When Utils.IsDoubleDefined rejects the given value, the current timestamp taken at
            // construction is stored instead.
            this.timestamp = !Utils.IsDoubleDefined(timestamp) ? Utils.GetCurrentTimestamp() : timestamp;
            this.ids = ids;
            this.projectToken = projectToken;
        }

        public object Execute()
        {
            return new Dictionary<string, object>
            {
                { "name", Constants.ENDPOINT_TRACK },
                { "data", new Dictionary<string, object>
                {
                    { "customer_ids", ids},
                    { "project_id", projectToken},
                    { "type", this.eventType},
                    { "properties", this.properties == null ? new Dictionary<string, object>() : this.properties},
                    { "timestamp", this.timestamp}
                }}
            };
        }
    }
}
