/*
 * Stores a property update for the given ids and builds the same name/data dictionary shape as
 * TrackCommand. It uses the update endpoint, puts the ids under "ids" rather than "customer_ids",
 * and adds no timestamp.
 */
using System.Collections.Generic;

namespace Infinario.Commands
{
    internal class UpdateCommand : Command
    {
        private Dictionary<string, object> properties;
        private string projectToken;
        private Dictionary<string, object> ids;

        public UpdateCommand(Dictionary<string, object> properties, string projectToken, Dictionary<string, object> ids)
        {
            this.properties = properties;
            this.projectToken = projectToken;
            this.ids = ids;
        }

        public object Execute()
        {
            return new Dictionary<string, object>
            {
                { "name", Constants.ENDPOINT_UPDATE },
                { "data", new Dictionary<string, object>
                {
                    { "ids", ids},
                    { "project_id", projectToken},
                    { "properties", this.properties == null ? new Dictionary<string, object>() : this.properties},
                }}
            };
        }
    }
}
