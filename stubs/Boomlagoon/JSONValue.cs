// Stand-in for the Boomlagoon JSON library (outside code): one JSON value, read through
// System.Text.Json, with the members the game calls.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        internal JSONValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    Type = JSONValueType.String;
                    Str = element.GetString();
                    break;
                case JsonValueKind.Number:
                    Type = JSONValueType.Number;
                    Number = element.GetDouble();
                    break;
                case JsonValueKind.Object:
                    Type = JSONValueType.Object;
                    Obj = new JSONObject(element);
                    break;
                case JsonValueKind.Array:
                    Type = JSONValueType.Array;
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    Type = JSONValueType.Boolean;
                    break;
                default:
                    Type = JSONValueType.Null;
                    break;
            }
        }

        public JSONValueType Type { get; private set; }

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
