// Stand-in for the JSON library's JsonReader (JsonFx.Json): a small replacement that hands on to Newtonsoft.Json.
namespace JsonFx.Json
{
    public class JsonReader
    {
        /// <summary>
        /// Reads an object of type T from JSON text; malformed text throws.
        /// </summary>
        public static T Deserialize<T>(string value)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value, JsonSettings.Settings);
        }
    }
}
