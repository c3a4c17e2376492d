// Stand-in for the MiniJSON copy inside Unity IAP (outside code, UnityEngine.Purchasing.MiniJSON):
// Serialize and Deserialize hand on to the MiniJSON stand-in, Common.MiniJSON.
namespace UnityEngine.Purchasing.MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers
        /// long, other numbers double; null when the text is not JSON.
        /// </summary>
        public static object Deserialize(string json)
        {
            return Common.MiniJSON.jsonDecode(json);
        }

        public static string Serialize(object obj)
        {
            return Common.MiniJSON.jsonEncode(obj);
        }
    }
}
