// Stand-in for the plug-in maker's SDK: JSON over Newtonsoft.Json.
using Newtonsoft.Json;

namespace Plugin.Sdk.Extensions
{
    public static class JsonExtensions
    {
        public static T GetObjectFromJson<T>(this string json) => JsonConvert.DeserializeObject<T>(json);

        public static string ToJson(this object value, Formatting formatting) => JsonConvert.SerializeObject(value, formatting);
    }
}
