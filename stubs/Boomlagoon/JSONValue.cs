// Stand-in for the Boomlagoon JSON library (outside code): one JSON value, read through
// System.Text.Json, with the members the game calls.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        internal JSONValue(JsonElement element)
        {
            if (element.ValueKind == JsonValueKind.String)
            {
                Str = element.GetString();
            }
            else if (element.ValueKind == JsonValueKind.Number)
            {
                Number = element.GetDouble();
            }
            else if (element.ValueKind == JsonValueKind.Object)
            {
                Obj = new JSONObject(element);
            }
        }

        /// <summary>
        /// Set for a string value, null otherwise.
        /// </summary>
        public string Str { get; private set; }

        /// <summary>
        /// Set for a number value, 0 otherwise.
        /// </summary>
        public double Number { get; private set; }

        /// <summary>
        /// Set for an object value, null otherwise.
        /// </summary>
        public JSONObject Obj { get; private set; }
    }
}
