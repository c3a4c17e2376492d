/*
 * Extension methods that pass dictionaries to Common.MiniJSON for encoding, and cast decoded JSON
 * to a list or a dictionary.
 */
using System.Collections.Generic;

public static class MiniJsonExtensions
{
    public static string toJson(this Dictionary<string, object> obj)
    {
        return Common.MiniJSON.jsonEncode(obj);
    }

    public static string toJson(this Dictionary<string, string> obj)
    {
        return Common.MiniJSON.jsonEncode(obj);
    }

    public static List<object> arrayListFromJson(this string json)
    {
        // The as cast returns null when the decoded top-level value is not a List<object>, such as
        // a JSON object.
        return Common.MiniJSON.jsonDecode(json) as List<object>;
    }

    public static Dictionary<string, object> hashtableFromJson(this string json)
    {
        // The result is null when the decoded value is not a dictionary, for example a top-level
        // JSON array.
        return Common.MiniJSON.jsonDecode(json) as Dictionary<string, object>;
    }
}
