// Stands in for JSONObject (the global JSON node class): parses a JSON text into nodes; an array's or object's
// children are in list (an object's values in document order), a string in str, a number in n.
using System;
using System.Collections.Generic;

public class JSONObject
{
	public List<JSONObject> list;
	public string str;
	public float n;

	private JSONObject()
	{
	}

	public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
	{
		object value;
		try
		{
			value = JsonReader.Read(str);
		}
		catch (FormatException)
		{
			return;
		}
		Fill(this, value);
	}

	private static void Fill(JSONObject node, object value)
	{
		var members = value as List<KeyValuePair<string, object>>;
		var items = value as List<object>;
		if (members != null)
		{
			node.list = new List<JSONObject>();
			foreach (var m in members)
			{
				node.list.Add(Node(m.Value));
			}
		}
		else if (items != null)
		{
			node.list = new List<JSONObject>();
			foreach (var item in items)
			{
				node.list.Add(Node(item));
			}
		}
		else if (value is string)
		{
			node.str = (string)value;
		}
		else if (value is long)
		{
			node.n = (long)value;
		}
		else if (value is double)
		{
			node.n = (float)(double)value;
		}
	}

	private static JSONObject Node(object value)
	{
		var node = new JSONObject();
		Fill(node, value);
		return node;
	}
}
