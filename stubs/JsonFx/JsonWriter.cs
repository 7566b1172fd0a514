// Stand-in for the JSON library's JsonWriter (JsonFx.Json): a small replacement that hands on to Newtonsoft.Json.
namespace JsonFx.Json
{
    public class JsonWriter
    {
        /// <summary>
        /// Writes the object as JSON text on one line.
        /// </summary>
        public static string Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value, JsonSettings.Settings);
        }
    }
}
