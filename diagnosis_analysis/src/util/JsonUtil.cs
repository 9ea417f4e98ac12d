using Newtonsoft.Json;
using System.Collections.Generic;

namespace diagnosis_analysis.util
{
    /// <summary>
    /// JSON conversion used by the diagnosis handler and the services' logging (Newtonsoft.Json).
    /// </summary>
    public static class JsonUtil
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static List<T> ToList<T>(string json)
        {
            return JsonConvert.DeserializeObject<List<T>>(json);
        }
    }
}
