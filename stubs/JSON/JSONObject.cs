// Stands in for the JSON library's JSONObject, JSONArray and JSONValue (namespace JSON); System.Text.Json does the parsing.
using System.Text.Json;

namespace JSON
{
    public class JSONObject
    {
        readonly JsonElement element;

        JSONObject(JsonElement element) { this.element = element; }

        /// <summary>Null when the text is not a JSON object.</summary>
        public static JSONObject Parse(string text)
        {
            try
            {
                using (var doc = JsonDocument.Parse(text ?? ""))
                    return doc.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(doc.RootElement.Clone()) : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        JsonElement? Get(string key, JsonValueKind kind) =>
            element.TryGetProperty(key, out var v) && v.ValueKind == kind ? v : (JsonElement?)null;

        /// <summary>0 when the key holds no number.</summary>
        public double GetNumber(string key) => Get(key, JsonValueKind.Number)?.GetDouble() ?? 0;
        public string GetString(string key) => Get(key, JsonValueKind.String)?.GetString();
        public JSONObject GetObject(string key) => Get(key, JsonValueKind.Object) is JsonElement e ? new JSONObject(e) : null;
        public JSONArray GetArray(string key) => Get(key, JsonValueKind.Array) is JsonElement e ? new JSONArray(e) : null;
    }

    public class JSONArray
    {
        readonly JsonElement element;

        internal JSONArray(JsonElement element) { this.element = element; }

        public int Length => element.GetArrayLength();
        public JSONValue this[int index] => new JSONValue(element[index]);
    }

    public class JSONValue
    {
        readonly JsonElement element;

        internal JSONValue(JsonElement element) { this.element = element; }

        /// <summary>0 when the value is not a number.</summary>
        public double Number => element.ValueKind == JsonValueKind.Number ? element.GetDouble() : 0;
    }
}
