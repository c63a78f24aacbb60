// Stand-ins for the MiniJSON and JSONObject plug-ins, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Dictionary&lt;string,object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
				return d;
			case JsonValueKind.Array:
				List<object> l = new List<object>();
				foreach (JsonElement i in e.EnumerateArray()) l.Add(Convert(i));
				return l;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number:
				long n;
				if (e.TryGetInt64(out n)) return n;
				return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}

		/// <summary>
		/// System.Text.Json writes an object of any other type by its public properties, where
		/// MiniJSON writes its ToString text, so output for such values differs.
		/// </summary>
		public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }
	}
}

public class JSONObject
{
	readonly JsonElement m_element;
	readonly bool m_valid;

	public JSONObject(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) m_element = doc.RootElement.Clone();
			m_valid = true;
		}
		catch (JsonException) { }
	}
	JSONObject(JsonElement e) { m_element = e; m_valid = true; }

	public JSONObject GetField(string name)
	{
		JsonElement v;
		if (m_valid && m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(name, out v)) return new JSONObject(v);
		return null;
	}

	public string str { get { return m_valid && m_element.ValueKind == JsonValueKind.String ? m_element.GetString() : null; } }
}
