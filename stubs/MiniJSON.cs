// Stand-in for the MiniJSON helper (static class MiniJSON); not the real library.
// Parsing and writing are handed to System.Text.Json; values are Hashtable, ArrayList, double, string, bool and null.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>JSON text to and from Hashtable/ArrayList/double/string/bool.</summary>
public static class MiniJSON
{
	/// <summary>Parses json; objects become Hashtable, arrays ArrayList, numbers double. Null when the text is not JSON.</summary>
	public static object jsonDecode(string json)
	{
		if (json == null)
			return null;
		try
		{
			using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				return _FromElement(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	/// <summary>Writes a Hashtable/IDictionary, IList, string, number, bool or null as JSON text.</summary>
	public static string jsonEncode(object json)
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				_Write(writer, json);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	static object _FromElement(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (var p in e.EnumerateObject())
					table[p.Name] = _FromElement(p.Value);
				return table;
			case JsonValueKind.Array:
				var list = new ArrayList();
				foreach (var item in e.EnumerateArray())
					list.Add(_FromElement(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	static void _Write(Utf8JsonWriter w, object value)
	{
		switch (value)
		{
			case null: w.WriteNullValue(); break;
			case string s: w.WriteStringValue(s); break;
			case bool b: w.WriteBooleanValue(b); break;
			case char c: w.WriteStringValue(c.ToString()); break;
			case IDictionary dict:
				w.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					w.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					_Write(w, entry.Value);
				}
				w.WriteEndObject();
				break;
			case IEnumerable items:
				w.WriteStartArray();
				foreach (var item in items)
					_Write(w, item);
				w.WriteEndArray();
				break;
			case Enum en: w.WriteNumberValue(Convert.ToInt64(en)); break;
			case IConvertible n: w.WriteNumberValue(Convert.ToDouble(n, CultureInfo.InvariantCulture)); break;
			default: w.WriteStringValue(value.ToString()); break;
		}
	}
}
