// Stand-in for the JSONObject library: a JSON value with typed fields, parsed with System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public string str;
	public double n;
	public bool b;
	public List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();

	public JSONObject() { }
	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) { }

	JSONObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
			case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			case JsonValueKind.Array: type = Type.ARRAY; list = e.EnumerateArray().Select(x => new JSONObject(x)).ToList(); break;
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
				break;
		}
	}

	public bool HasField(string name) { return keys.Contains(name); }

	public JSONObject this[string key]
	{
		get { int i = keys.IndexOf(key); return i < 0 ? null : list[i]; }
		set
		{
			int i = keys.IndexOf(key);
			if (i < 0) { keys.Add(key); list.Add(value); type = Type.OBJECT; }
			else list[i] = value;
		}
	}

	public override string ToString()
	{
		switch (type)
		{
			case Type.STRING: return JsonSerializer.Serialize(str);
			case Type.NUMBER: return n.ToString(System.Globalization.CultureInfo.InvariantCulture);
			case Type.BOOL: return b ? "true" : "false";
			case Type.ARRAY: return "[" + string.Join(",", list) + "]";
			case Type.OBJECT: return "{" + string.Join(",", keys.Select((k, i) => JsonSerializer.Serialize(k) + ":" + list[i])) + "}";
			default: return "null";
		}
	}
}
