// Replacement for JSONObject (the Unity asset-store JSON class): parses with System.Text.Json; only
// the constructor, GetField and ToString (the field's JSON text) that src/ uses.
using System.Text.Json;
using UnityEngine;

public class JSONObject
{
	readonly JsonElement mElement;

	JSONObject(JsonElement element)
	{
		mElement = element;
	}

	// maxDepth, storeExcessLevels and strict are the asset's parsing options; System.Text.Json parses strictly.
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(str))
				mElement = doc.RootElement.Clone();
		}
		catch (JsonException e)
		{
			Debug.LogWarning("JSONObject: " + e.Message);
		}
	}

	// The named field of an object, or null.
	public JSONObject GetField(string name)
	{
		JsonElement field;
		if (mElement.ValueKind == JsonValueKind.Object && mElement.TryGetProperty(name, out field))
			return new JSONObject(field);
		return null;
	}

	public override string ToString()
	{
		return mElement.ValueKind == JsonValueKind.Undefined ? "null" : mElement.GetRawText();
	}
}
