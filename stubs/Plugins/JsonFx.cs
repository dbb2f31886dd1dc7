// Stand-in for the JsonFx plug-in's reader: hands on to System.Text.Json, fields included.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T Deserialize<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
