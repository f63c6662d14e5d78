/*
 * Adds extension methods that encode a Hashtable or a string dictionary to JSON and decode a JSON
 * string, all through MiniJSON.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// MiniJSON에 확장 메소드를 붙인 유틸리티
/// </summary>
public static class MiniJsonExtensions {

    public static string toJson(this Hashtable obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static string toJson(this Dictionary<string, string> obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static ArrayList arrayListFromJson(this string json)
    {
        // The as cast yields null when the decoded top-level value is not of the requested type.
        return MiniJSON.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}
