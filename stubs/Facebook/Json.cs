// Stand-in for the Facebook SDK's MiniJSON: Deserialize turns JSON text into plain dictionaries, lists and values (via System.Text.Json).
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integral numbers long,
        /// other numbers double; strings, bools and null as they are. Text that is not JSON gives null.</summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (var document = JsonDocument.Parse(json)) return Convert(document.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject()) dict[property.Name] = Convert(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.Number: return element.TryGetInt64(out long l) ? (object)l : element.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
