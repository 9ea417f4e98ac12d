using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace util
{
    /// <summary>
    /// JSON conversions (Newtonsoft.Json) used for the query conditions passed to the DALs and for
    /// the HTTP services.
    /// </summary>
    public static class JsonUtil
    {
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// An empty or null text gives an empty object, so every condition key reads as empty.
        /// </summary>
        public static JObject ToJObject(this string json)
        {
            return string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json);
        }

        public static T ToObject<T>(string json)
        {
            return string.IsNullOrWhiteSpace(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        public static List<T> ToList<T>(string json)
        {
            return string.IsNullOrWhiteSpace(json) ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(json);
        }
    }
}
