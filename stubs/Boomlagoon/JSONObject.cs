// Stand-in for the Boomlagoon JSON library (outside code): a JSON object read through
// System.Text.Json, with the members the game calls.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        private readonly Dictionary<string, JSONValue> _values = new Dictionary<string, JSONValue>();

        internal JSONObject(JsonElement element)
        {
            foreach (var property in element.EnumerateObject())
            {
                _values[property.Name] = new JSONValue(property.Value);
            }
        }

        /// <summary>
        /// Null when the text is not a JSON object.
        /// </summary>
        public static JSONObject Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            try
            {
                using (var document = JsonDocument.Parse(text))
                {
                    return document.RootElement.ValueKind == JsonValueKind.Object
                        ? new JSONObject(document.RootElement)
                        : null;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Null for a missing key.
        /// </summary>
        public JSONValue this[string key] => GetValue(key);

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public JSONValue GetValue(string key)
        {
            JSONValue value;
            return _values.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Null for a missing key or a value that is not an object.
        /// </summary>
        public JSONObject GetObject(string key)
        {
            var value = GetValue(key);
            return value == null ? null : value.Obj;
        }
    }
}
