// Stand-in for the JSONObject plugin: a JSON tree kept in ArrayLists (keys beside list for an
// object), parsed with System.Text.Json and printed back. Every value keeps its text in str.
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type
	{
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL,
	}

	public Type type = Type.NULL;
	public ArrayList list;
	public ArrayList keys;
	public string str;
	public double n;
	public bool b;

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) {
			list = new ArrayList();
			keys = new ArrayList();
		}
	}

	public JSONObject(string json)
	{
		if (string.IsNullOrEmpty(json)) return;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				fill(doc.RootElement);
			}
		} catch (JsonException) {
			type = Type.NULL;
		}
	}

	private JSONObject(JsonElement e)
	{
		fill(e);
	}

	private void fill(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			type = Type.OBJECT;
			list = new ArrayList();
			keys = new ArrayList();
			foreach (JsonProperty p in e.EnumerateObject()) {
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			list = new ArrayList();
			keys = new ArrayList();
			foreach (JsonElement x in e.EnumerateArray()) list.Add(new JSONObject(x));
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			// The text is stored decoded, with escapes resolved, and print escapes it again; the
			// JSONObject plugin keeps a string as written between its quotes and prints it back
			// unchanged.
			str = e.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			n = e.GetDouble();
			str = e.GetRawText();
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			b = e.GetBoolean();
			str = b ? "true" : "false";
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	public int Count
	{
		get { return list == null ? 0 : list.Count; }
	}

	public void AddField(string name, JSONObject obj)
	{
		if (list == null || type != Type.OBJECT) {
			type = Type.OBJECT;
			list = new ArrayList();
			keys = new ArrayList();
		}
		keys.Add(name);
		list.Add(obj);
	}

	public void AddField(string name, string val)
	{
		JSONObject s = new JSONObject(Type.STRING);
		s.str = val;
		AddField(name, s);
	}

	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT || keys == null) return null;
		int i = keys.IndexOf(name);
		return i < 0 ? null : (JSONObject)list[i];
	}

	public JSONObject this[int index]
	{
		get { return list == null || index < 0 || index >= list.Count ? null : (JSONObject)list[index]; }
	}

	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	public static implicit operator bool(JSONObject o)
	{
		return (object)o != null;
	}

	public string print()
	{
		StringBuilder b = new StringBuilder();
		print(b);
		return b.ToString();
	}

	private void print(StringBuilder b)
	{
		switch (type) {
		case Type.OBJECT:
			b.Append('{');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) b.Append(',');
				b.Append(JsonSerializer.Serialize((string)keys[i])).Append(':');
				((JSONObject)list[i]).print(b);
			}
			b.Append('}');
			break;
		case Type.ARRAY:
			b.Append('[');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) b.Append(',');
				((JSONObject)list[i]).print(b);
			}
			b.Append(']');
			break;
		case Type.STRING:
			b.Append(JsonSerializer.Serialize(str == null ? string.Empty : str));
			break;
		case Type.NUMBER:
			b.Append(str != null ? str : n.ToString(CultureInfo.InvariantCulture));
			break;
		case Type.BOOL:
			b.Append(this.b ? "true" : "false");
			break;
		default:
			b.Append("null");
			break;
		}
	}

	public override string ToString()
	{
		return print();
	}
}
