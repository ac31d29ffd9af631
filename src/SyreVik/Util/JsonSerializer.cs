using SimpleJson;
using Newtonsoft.Json;

namespace SyreVik.Util
{
    /// <summary>
    /// Turns own classes into JsonObjects and back; the conversion itself is Newtonsoft.Json's.
    /// </summary>
    public class JsonSerializer
    {
        public static JsonSerializer s_JsonSerializer = new JsonSerializer();

        public T Deserialize<T>( JsonObject inJson )
        {
            return JsonConvert.DeserializeObject<T>( JsonConvert.SerializeObject( inJson ) );
        }

        public JsonObject SerializeToJson( object inObject )
        {
            return JsonConvert.DeserializeObject<JsonObject>( JsonConvert.SerializeObject( inObject ) );
        }
    }
}
